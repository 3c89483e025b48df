/*
 * Lets an object fire four sound calls through inspector-wired UnityEvents. Their names match
 * Level8Controller's SoundI_llBeBack, SoundHidding, SoundBushSmile and SoundArnoldGlasses, so each
 * event can be pointed at that method.
 */
using UnityEngine;
using UnityEngine.Events;

namespace EvlaLin
{
    public class Level8SoundArnoldEvent : MonoBehaviour
    {
        [SerializeField] UnityEvent _i_llBeBack;
        [SerializeField] UnityEvent _hidding;
        [SerializeField] UnityEvent _bushSmile;
        [SerializeField] UnityEvent _arnoldGlasses;

        public void SoundI_llBeBack()
        {
            _i_llBeBack.Invoke();
        }

        public void SoundHidding()
        {
            _hidding.Invoke();
        }

        public void SoundBushSmile()
        {
            _bushSmile.Invoke();
        }

        public void SoundArnoldGlasses()
        {
            _arnoldGlasses.Invoke();
        }
    }
}
