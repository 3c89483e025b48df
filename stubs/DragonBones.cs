// Stand-in for the DragonBones animation runtime and its Unity renderer: plain, it builds empty
// armatures and prints what it is asked to do.
using System;
using UnityEngine;

namespace DragonBones
{
    public class UnityFactory
    {
        public static readonly UnityFactory factory = new UnityFactory();

        /// <summary>
        /// Only prints here, whereas the real factory reads and parses the data file.
        /// </summary>
        public void LoadDragonBonesData(string dragonBonesJSONPath)
        {
            Console.WriteLine("[DragonBones] load data " + dragonBonesJSONPath);
        }

        public void LoadTextureAtlasData(string textureAtlasJSONPath)
        {
            Console.WriteLine("[DragonBones] load texture atlas " + textureAtlasJSONPath);
        }

        /// <summary>
        /// Builds an empty object with no bones or display here, whereas the real factory assembles
        /// the armature from loaded data.
        /// </summary>
        public UnityArmatureComponent BuildArmatureComponent(string armatureName)
        {
            Console.WriteLine("[DragonBones] build armature " + armatureName);
            UnityArmatureComponent armature = new GameObject(armatureName).AddComponent<UnityArmatureComponent>();
            armature.animation = new Animation(armatureName);
            return armature;
        }
    }

    public class UnityArmatureComponent : MonoBehaviour
    {
        public int sortingOrder;
        public Animation animation;
    }

    public class Animation
    {
        private readonly string _armatureName;

        public Animation(string armatureName)
        {
            _armatureName = armatureName;
        }

        public void Stop(string animationName)
        {
            Console.WriteLine("[DragonBones] stop " + _armatureName + " " + (animationName ?? "all"));
        }
    }
}
