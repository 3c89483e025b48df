// Stand-in for the Unity engine's object model (Object, GameObject, Component, Transform,
// Behaviour, MonoBehaviour), run headless by EngineHost. Not the engine: see README.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private string _name;
        internal bool _destroyed;

        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o._destroyed;
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return EngineHost.Instantiate(original, parent);
        }

        public static void Destroy(Object obj)
        {
            EngineHost.Destroy(obj);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return EngineHost.Find<T>();
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            // The root of the target's hierarchy is used, and it is only dropped from its scene.
            // Unity acts only on root objects, warning otherwise, and moves them to a scene of
            // their own.
            go.transform.Root.gameObject._scene = null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        internal bool _pending;
        internal bool _prefab;
        internal SceneData _scene;
        internal Transform _transform;

        public GameObject(string name)
        {
            this.name = name;
            // Each new object gets a RectTransform in this stub, where Unity gives a plain
            // Transform.
            _transform = new RectTransform();
            Attach(_transform);
            EngineHost.Created(this);
        }

        public Transform transform
        {
            get { return _transform; }
        }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get { return _activeSelf && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>Gets messages: not a prefab, not destroyed, not still being built.</summary>
        internal bool Live
        {
            get { return !_destroyed && !_pending && !_transform.Root.gameObject._prefab; }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            bool was = activeInHierarchy;
            _activeSelf = value;
            if (was != activeInHierarchy) EngineHost.Activate(this, !was);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in _components)
            {
                if (c is T t && c) return t;
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in _components)
            {
                if (c is T t && c) found.Add(t);
            }
            return found.ToArray();
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in _components)
            {
                if (type.IsInstanceOfType(c) && c) return c;
            }
            return null;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            Attach(c);
            EngineHost.InitSerialized(c);
            if (Live && activeInHierarchy) EngineHost.Wake(c);
            return c;
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            _components.Add(c);
        }

        /// <summary>Calls the method on every component that has it, as an animation event does.</summary>
        public void SendMessage(string methodName)
        {
            bool received = false;
            foreach (Component c in _components.ToArray())
            {
                received |= EngineHost.Call(c, methodName);
            }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>This object first, then each parent up to the root.</summary>
        public T GetComponentInParent<T>()
        {
            // Inactive objects are searched too. Unity's GetComponentInParent skips inactive
            // objects by default.
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        internal Component CloneComponent()
        {
            Component c = (Component)MemberwiseClone();
            c._destroyed = false;
            return c;
        }
    }

    public class Transform : Component
    {
        private Transform _parent;
        internal List<Transform> _children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 localEulerAngles { get; set; }

        public Vector3 position
        {
            // Only parent positions are summed here, so parent rotation and scale are ignored.
            // Unity applies both.
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }

        public Transform parent
        {
            get { return _parent; }
            set
            {
                if (_parent != null) _parent._children.Remove(this);
                // localPosition is kept, so the world position moves with the new parent. Unity's
                // parent setter keeps the world position.
                _parent = value;
                if (value != null) value._children.Add(this);
            }
        }

        internal Transform Root
        {
            get { return _parent == null ? this : _parent.Root; }
        }

        public int childCount
        {
            get { return _children.Count; }
        }

        public Transform GetChild(int index)
        {
            return _children[index];
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin { get; set; }
        public Vector2 anchorMax { get; set; }
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);

        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Rect rect
        {
            get { return new Rect(sizeDelta.x, sizeDelta.y); }
        }
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;
        internal bool _awoken;
        internal bool _started;
        internal bool _onEnabled;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                EngineHost.EnabledChanged(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal List<Coroutine> _routines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return EngineHost.StartRoutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            IEnumerator routine = (IEnumerator)EngineHost.Method(GetType(), methodName).Invoke(this, null);
            return EngineHost.StartRoutine(this, routine, methodName);
        }

        /// <summary>Stops only the coroutine that runs this same iterator.</summary>
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in _routines.ToArray())
            {
                if (c._routine == routine) EngineHost.StopRoutine(c);
            }
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in _routines.ToArray())
            {
                if (c._method == methodName) EngineHost.StopRoutine(c);
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in _routines.ToArray()) EngineHost.StopRoutine(c);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour _owner;
        internal IEnumerator _routine;
        internal string _method;
        internal object _wait;
        internal int _frame;
        internal float _until;
        internal bool _done;
    }
}
