// Stand-in for the Unity engine's player loop: messages, coroutines, simulated time, scenes built by
// builders that the host registers, Instantiate, Destroy and taps. Not the engine: see README.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine
{
    internal sealed class SceneData
    {
        internal string _name;
    }

    /// <summary>The host's side of the engine: what a player build and its scene files do.</summary>
    public static class EngineHost
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static int _frame;
        internal static readonly List<SceneData> _scenes = new List<SceneData>();
        internal static SceneData _active;
        internal static readonly List<AsyncOperation> _operations = new List<AsyncOperation>();
        private static readonly Dictionary<string, Action> _builders = new Dictionary<string, Action>();
        private static readonly List<GameObject> _objects = new List<GameObject>();
        private static readonly List<Coroutine> _routines = new List<Coroutine>();
        private static readonly List<Object> _toDestroy = new List<Object>();
        private static readonly Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();
        private static List<GameObject> _built;
        private static SceneData _building;

        /// <summary>A fresh engine: no objects, scenes or builders, time 0, prefs kept in this file.</summary>
        public static void Reset(string prefsFile)
        {
            foreach (GameObject go in _objects)
            {
                go._destroyed = true;
                foreach (Component c in go._components) c._destroyed = true;
            }
            _objects.Clear();
            _scenes.Clear();
            _operations.Clear();
            _builders.Clear();
            _routines.Clear();
            _toDestroy.Clear();
            _active = null;
            _frame = 0;
            PlayerPrefs.Open(prefsFile);
        }

        /// <summary>Stands in for a scene file: the builder makes the scene's objects.</summary>
        public static void RegisterScene(string name, Action builder)
        {
            _builders[name] = builder;
        }

        internal static bool HasScene(string name)
        {
            return _builders.ContainsKey(name);
        }

        /// <summary>Objects outside every scene: no messages, no taps, not found.</summary>
        public static void MakePrefab(GameObject root)
        {
            root._prefab = true;
            root._scene = null;
        }

        public static void Run(float seconds)
        {
            int frames = Mathf.RoundToInt(seconds / Time.deltaTime);
            for (int i = 0; i < frames; i++) Frame();
        }

        /// <summary>One frame: Start calls, Update, due coroutines, scene operations, end-of-frame
        /// coroutines, destroys.</summary>
        public static void Frame()
        {
            _frame++;
            // Only Start and Update are sent in this stub. LateUpdate, FixedUpdate and OnGUI,
            // which Unity also sends each frame, never run here.
            foreach (Behaviour b in Behaviours())
            {
                if (Running(b) && !b._started)
                {
                    b._started = true;
                    Call(b, "Start");
                }
            }
            foreach (Behaviour b in Behaviours())
            {
                if (Running(b) && b._started) Call(b, "Update");
            }
            foreach (Coroutine c in _routines.ToArray())
            {
                // Any yielded value other than WaitForSeconds or WaitForEndOfFrame resumes on the
                // next frame in this stub. That includes a Coroutine, an IEnumerator or an
                // AsyncOperation, where Unity would wait for it to finish.
                if (!c._done && !(c._wait is WaitForEndOfFrame) && c._frame < _frame && (!(c._wait is WaitForSeconds) || Time.time >= c._until - 0.0001f)) Step(c);
            }
            foreach (AsyncOperation op in _operations.ToArray())
            {
                if (op.Step()) _operations.Remove(op);
            }
            foreach (Coroutine c in _routines.ToArray())
            {
                if (!c._done && c._wait is WaitForEndOfFrame) Step(c);
            }
            foreach (Object o in _toDestroy.ToArray())
            {
                if (o is GameObject go) DestroyNow(go);
                else DestroyComponent((Component)o);
            }
            _toDestroy.Clear();
        }

        /// <summary>Presses on the object, moves the pointer by move, releases: the handlers on it or
        /// above it hear it, then its Button is clicked.</summary>
        public static void Tap(GameObject go, Vector2 move)
        {
            // No raycast is made. The press and release go straight to the given object and its
            // parents, whatever covers it. Unity's event system sends them to the topmost raycast
            // target under the pointer.
            PointerEventData data = new PointerEventData();
            data.position = go.transform.position;
            data.pointerCurrentRaycast = new RaycastResult { gameObject = go };
            Guard(() => go.transform.GetComponentInParent<IPointerDownHandler>()?.OnPointerDown(data));
            data.position = data.position + move;
            Guard(() => go.transform.GetComponentInParent<IPointerUpHandler>()?.OnPointerUp(data));
            Button button = go.GetComponent<Button>();
            // Here the click follows whatever the move is, and it needs only interactable. Unity's
            // Button also has to be active and enabled, and Unity clicks only when the release
            // lands over the object that was pressed.
            if (button && button.interactable) Guard(button.onClick.Invoke);
        }

        /// <summary>The live root objects of a scene, in the order they were made.</summary>
        public static IEnumerable<GameObject> Roots(SceneManagement.Scene scene)
        {
            return _objects.Where(o => o.Live && o.transform.parent == null && o._scene == scene._data).ToArray();
        }

        internal static void Created(GameObject go)
        {
            _objects.Add(go);
            if (_built != null)
            {
                go._pending = true;
                _built.Add(go);
            }
            go._scene = _built != null ? _building : SceneManagement.SceneManager.ActiveData();
        }

        internal static void BuildScene(SceneData scene)
        {
            Build(() => _builders[scene._name](), scene);
        }

        private static void Build(Action make, SceneData scene)
        {
            List<GameObject> outer = _built;
            SceneData outerScene = _building;
            _built = new List<GameObject>();
            _building = scene;
            List<GameObject> made = _built;
            try
            {
                make();
            }
            finally
            {
                _built = outer;
                _building = outerScene;
            }
            foreach (GameObject go in made) go._pending = false;
            foreach (GameObject go in made)
            {
                if (go.transform.parent == null && go.activeInHierarchy) Activate(go, true);
            }
        }

        internal static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = null;
            Build(() =>
            {
                clone = Clone(source, map);
                clone.name = source.name + "(Clone)";
                foreach (Object copy in map.Values.ToArray())
                {
                    if (copy is Component c) Remap(c, map);
                }
                if (parent != null) clone.transform.parent = parent;
            }, parent != null ? null : SceneManagement.SceneManager.ActiveData());
            if (clone.activeInHierarchy && clone.Live) Activate(clone, true);
            return (T)map[original];
        }

        private static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name);
            go._activeSelf = source._activeSelf;
            go._components.Clear();
            map[source] = go;
            foreach (Component c in source._components)
            {
                // MemberwiseClone copies every field, private and non-serialized ones too. Unity's
                // Instantiate copies only serialized fields and leaves the rest at their initial
                // values.
                Component copy = c.CloneComponent();
                if (copy is Behaviour b) b._awoken = b._started = b._onEnabled = false;
                if (copy is MonoBehaviour mb) mb._routines = new List<Coroutine>();
                if (copy is Transform t) t._children = new List<Transform>();
                go.Attach(copy);
                map[c] = copy;
            }
            go._transform = (Transform)map[source.transform];
            go._transform.parent = null;
            foreach (Transform child in source.transform._children)
            {
                Clone(child.gameObject, map).transform.parent = go.transform;
            }
            return go;
        }

        /// <summary>References into the original hierarchy point at the clone's own parts; lists and
        /// arrays are the clone's own.</summary>
        private static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Members))
                {
                    object value = f.GetValue(c);
                    if (value is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
                    else if (value is Array array)
                    {
                        Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                        for (int i = 0; i < array.Length; i++) copy.SetValue(MapItem(array.GetValue(i), map), i);
                        f.SetValue(c, copy);
                    }
                    else if (value is IList list && value.GetType().IsGenericType)
                    {
                        IList copy = (IList)Activator.CreateInstance(value.GetType());
                        foreach (object item in list) copy.Add(MapItem(item, map));
                        f.SetValue(c, copy);
                    }
                }
            }
        }

        private static object MapItem(object item, Dictionary<Object, Object> map)
        {
            return item is Object o && map.TryGetValue(o, out Object mapped) ? mapped : item;
        }

        /// <summary>Serialized lists, arrays and UnityEvents start empty, not null.</summary>
        internal static void InitSerialized(Component c)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Members))
                {
                    if ((!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || f.GetValue(c) != null) continue;
                    if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                    else if (typeof(UnityEvent).IsAssignableFrom(f.FieldType) || (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)))
                        f.SetValue(c, Activator.CreateInstance(f.FieldType));
                }
            }
        }

        internal static void Activate(GameObject go, bool on)
        {
            if (!go.Live) return;
            foreach (GameObject o in Subtree(go))
            {
                foreach (Component c in o._components.ToArray())
                {
                    if (on) Wake(c);
                    else if (c is Behaviour b && !o.activeInHierarchy) Sleep(b);
                }
            }
        }

        internal static void Wake(Component c)
        {
            if (!(c is Behaviour b) || !c.gameObject.activeInHierarchy || c._destroyed) return;
            if (!b._awoken)
            {
                b._awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled && !b._onEnabled && c.gameObject.activeInHierarchy)
            {
                b._onEnabled = true;
                Call(b, "OnEnable");
            }
        }

        /// <summary>Deactivation: OnDisable, and the object's coroutines end.</summary>
        private static void Sleep(Behaviour b)
        {
            Disable(b);
            if (b is MonoBehaviour mb) mb.StopAllCoroutines();
        }

        private static void Disable(Behaviour b)
        {
            if (b._onEnabled)
            {
                b._onEnabled = false;
                Call(b, "OnDisable");
            }
        }

        /// <summary>Only disabled, a behaviour's coroutines go on.</summary>
        internal static void EnabledChanged(Behaviour b)
        {
            if (!b.gameObject.Live || !b._awoken) return;
            if (b.enabled) Wake(b);
            else Disable(b);
        }

        internal static void Destroy(Object obj)
        {
            if (obj && !_toDestroy.Contains(obj)) _toDestroy.Add(obj);
        }

        internal static void DestroyNow(GameObject go)
        {
            if (go._destroyed) return;
            List<GameObject> tree = Subtree(go);
            foreach (GameObject o in tree)
            {
                foreach (Component c in o._components.ToArray()) DestroyComponent(c);
                o._destroyed = true;
                _objects.Remove(o);
            }
            go.transform.parent = null;
        }

        private static void DestroyComponent(Component c)
        {
            if (c._destroyed) return;
            if (c is Behaviour b && c.gameObject.Live)
            {
                Sleep(b);
                if (b._awoken) Call(b, "OnDestroy");
            }
            c._destroyed = true;
            // A Transform is only marked destroyed and stays on its object. Unity refuses to
            // destroy a Transform and logs an error.
            if (!(c is Transform)) c.gameObject._components.Remove(c);
        }

        internal static T Find<T>() where T : Object
        {
            foreach (GameObject go in _objects.ToArray())
            {
                if (!go.Live || !go.activeInHierarchy) continue;
                foreach (Component c in go._components)
                {
                    if (c is T t && c) return t;
                }
            }
            return null;
        }

        private static List<GameObject> Subtree(GameObject go)
        {
            List<GameObject> list = new List<GameObject> { go };
            for (int i = 0; i < list.Count; i++)
            {
                foreach (Transform child in list[i].transform._children) list.Add(child.gameObject);
            }
            return list;
        }

        private static IEnumerable<Behaviour> Behaviours()
        {
            return _objects.ToArray().SelectMany(o => o._components.ToArray()).OfType<Behaviour>();
        }

        private static bool Running(Behaviour b)
        {
            return !b._destroyed && b.gameObject.Live && b.gameObject.activeInHierarchy && b.enabled && b._awoken;
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { _owner = owner, _routine = routine, _method = method };
            owner._routines.Add(c);
            _routines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopRoutine(Coroutine c)
        {
            c._done = true;
            _routines.Remove(c);
            c._owner._routines.Remove(c);
        }

        private static void Step(Coroutine c)
        {
            bool more = false;
            Guard(() => more = c._routine.MoveNext());
            if (!more)
            {
                StopRoutine(c);
                return;
            }
            c._wait = c._routine.Current;
            c._frame = _frame;
            if (c._wait is WaitForSeconds w) c._until = Time.time + w._seconds;
        }

        /// <summary>Calls a message by name, private ones too; says whether the object had it.</summary>
        internal static bool Call(object target, string name)
        {
            MethodInfo m = Method(target.GetType(), name);
            if (m == null || m.GetParameters().Length != 0) return false;
            Guard(() => m.Invoke(target, null));
            return true;
        }

        internal static MethodInfo Method(Type type, string name)
        {
            string key = type.FullName + "." + name;
            if (!_methods.TryGetValue(key, out MethodInfo found))
            {
                for (Type t = type; t != null && found == null; t = t.BaseType)
                {
                    found = t.GetMethods(Members).FirstOrDefault(m => m.Name == name);
                }
                _methods[key] = found;
            }
            return found;
        }

        /// <summary>An exception is logged and the frame goes on, as in the engine.</summary>
        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                string where = (e.StackTrace ?? string.Empty).Split('\n').FirstOrDefault()?.Trim();
                Console.WriteLine("[Exception] " + e.GetType().Name + ": " + e.Message + " " + where);
            }
        }
    }
}
