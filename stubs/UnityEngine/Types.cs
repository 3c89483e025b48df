// Stand-in for the Unity engine's value types, assets, device parts and services, headless: the
// device parts print one line each. Not the engine: see README.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static float Distance(Vector2 a, Vector2 b)
        {
            return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
        }

        public static Vector2 operator +(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x + b.x, a.y + b.y);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero
        {
            get { return new Vector3(0, 0, 0); }
        }

        public static Vector3 one
        {
            get { return new Vector3(1, 1, 1); }
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * t;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color green
        {
            get { return new Color(0, 1, 0); }
        }

        public static Color white
        {
            get { return new Color(1, 1, 1); }
        }
    }

    public struct Rect
    {
        public float width;
        public float height;

        public Rect(float width, float height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public static class Mathf
    {
        public static int RoundToInt(float f)
        {
            return (int)Math.Round(f);
        }
    }

    public static class Random
    {
        private static readonly System.Random _random = new System.Random();

        public static int Range(int min, int max)
        {
            return _random.Next(min, max);
        }
    }

    /// <summary>Simulated time: every frame lasts deltaTime.</summary>
    public static class Time
    {
        /// <summary>
        /// Every frame lasts 0.02 seconds in this stub, unlike Unity, where deltaTime is the
        /// measured length of the last frame.
        /// </summary>
        public static float deltaTime
        {
            get { return 0.02f; }
        }

        public static float time
        {
            get { return EngineHost._frame * deltaTime; }
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The width is fixed here, while Unity reports the real screen's width in pixels.
        /// </summary>
        public static int width
        {
            get { return 1080; }
        }
    }

    public static class Application
    {
        /// <summary>
        /// This is a fixed value in this stub, while Unity gives the package name set for the
        /// build.
        /// </summary>
        public static string identifier
        {
            get { return "com.company.puzzle"; }
        }

        /// <summary>
        /// The address is only printed; Unity hands it to the device to open.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("[OpenURL] " + url);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine("[Log] " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("[Error] " + message);
        }
    }

    /// <summary>Saved values in a plain text file, one "key=value" a line, kept across starts.</summary>
    public static class PlayerPrefs
    {
        private static string _file;
        private static Dictionary<string, string> _values = new Dictionary<string, string>();

        internal static void Open(string file)
        {
            _file = file;
            _values = File.Exists(file)
                ? File.ReadAllLines(file).Where(l => l.Contains('=')).ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1))
                : new Dictionary<string, string>();
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return _values.TryGetValue(key, out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            return _values.TryGetValue(key, out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return _values.TryGetValue(key, out string v) ? v : defaultValue;
        }

        /// <summary>
        /// Each set rewrites the whole file, while Unity keeps changes in memory until
        /// PlayerPrefs.Save or a normal quit.
        /// </summary>
        public static void SetString(string key, string value)
        {
            _values[key] = value;
            File.WriteAllLines(_file, _values.Select(p => p.Key + "=" + p.Value));
        }
    }

    /// <summary>Art and sound are placeholders: a load gives a blank asset named after its path.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            T asset = Activator.CreateInstance<T>();
            asset.name = path;
            return asset;
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("[Audio] play " + clip.name + (loop ? " (loop)" : string.Empty) + " volume " + volume.ToString(CultureInfo.InvariantCulture));
        }

        public void Stop()
        {
            if (isPlaying) Console.WriteLine("[Audio] stop " + clip.name);
            isPlaying = false;
        }
    }

    public enum AnimatorControllerParameterType
    {
        Bool = 4,
        Trigger = 9
    }

    public class AnimatorControllerParameter
    {
        public string name;
        public AnimatorControllerParameterType type;
    }

    public struct AnimatorStateInfo
    {
    }

    /// <summary>Keeps the parameters set so far; no animation plays.</summary>
    public class Animator : Behaviour
    {
        private List<AnimatorControllerParameter> _parameters = new List<AnimatorControllerParameter>();
        private List<string> _trueBools = new List<string>();

        public AnimatorControllerParameter[] parameters
        {
            get { return _parameters.ToArray(); }
        }

        public void SetTrigger(string name)
        {
            Parameter(name, AnimatorControllerParameterType.Trigger);
        }

        public void SetBool(string name, bool value)
        {
            Parameter(name, AnimatorControllerParameterType.Bool);
            _trueBools.Remove(name);
            if (value) _trueBools.Add(name);
        }

        public bool GetBool(string name)
        {
            return _trueBools.Contains(name);
        }

        public void StopPlayback()
        {
        }

        private void Parameter(string name, AnimatorControllerParameterType type)
        {
            // Parameters appear on first use in this stub. In Unity they come from the controller
            // asset, and setting an unknown one only logs a warning.
            if (!_parameters.Any(p => p.name == name)) _parameters.Add(new AnimatorControllerParameter { name = name, type = type });
        }
    }

    public abstract class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    public class WaitForSeconds
    {
        internal readonly float _seconds;

        public WaitForSeconds(float seconds)
        {
            _seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame
    {
    }

    public sealed class WaitForFixedUpdate
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored, so nothing is added, unlike Unity, which adds the named component
        /// alongside this one.
        /// </summary>
        public RequireComponent(Type type)
        {
        }
    }

    /// <summary>The Android bridge: records each call by printing it; GetStatic gives the field's
    /// name, and calls that return an object give one named after the call.</summary>
    public class AndroidJavaObject
    {
        private readonly string _className;

        public AndroidJavaObject(string className, params object[] args)
        {
            _className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Record(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Result<T>(Record(methodName, args));
        }

        public T GetStatic<T>(string fieldName)
        {
            return Result<T>(fieldName);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Result<T>(Record(methodName, args));
        }

        private string Record(string methodName, object[] args)
        {
            Console.WriteLine("[Android] " + _className + "." + methodName + "(" + string.Join(", ", args) + ")");
            return methodName;
        }

        private static T Result<T>(string name)
        {
            if (typeof(T) == typeof(string)) return (T)(object)name;
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(name) : default(T);
        }

        public override string ToString()
        {
            return _className;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
