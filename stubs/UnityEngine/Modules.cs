// Stand-in for the Unity engine's scene manager, UI, event system and UnityEvent, headless. Not the
// engine: see README.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>A scene load or unload; its progress rises over a few frames, and a load shows at
    /// most 0.9 before it is done.</summary>
    public class AsyncOperation
    {
        private readonly SceneData _scene;
        private readonly bool _load;

        internal AsyncOperation(SceneData scene, bool load)
        {
            _scene = scene;
            _load = load;
            EngineHost._operations.Add(this);
        }

        public float progress { get; private set; }

        public bool isDone { get; private set; }

        internal bool Step()
        {
            if (progress < 0.9f)
            {
                progress = System.Math.Min(0.9f, progress + 0.3f);
                return false;
            }
            if (_load)
            {
                EngineHost._scenes.Add(_scene);
                EngineHost.BuildScene(_scene);
            }
            else
            {
                foreach (GameObject root in EngineHost.Roots(new Scene { _data = _scene })) EngineHost.DestroyNow(root);
            }
            progress = 1;
            isDone = true;
            return true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        internal SceneData _data;

        public string name
        {
            get { return _data == null ? null : _data._name; }
        }
    }

    /// <summary>A scene is listed from the end of its load until its unload starts.</summary>
    public static class SceneManager
    {
        public static int sceneCount
        {
            get { return EngineHost._scenes.Count; }
        }

        public static Scene GetSceneAt(int index)
        {
            return new Scene { _data = EngineHost._scenes[index] };
        }

        public static Scene GetSceneByName(string name)
        {
            return new Scene { _data = EngineHost._scenes.Find(s => s._name == name) };
        }

        public static Scene GetActiveScene()
        {
            return new Scene { _data = ActiveData() };
        }

        public static bool SetActiveScene(Scene scene)
        {
            if (!EngineHost._scenes.Contains(scene._data)) return false;
            EngineHost._active = scene._data;
            return true;
        }

        internal static SceneData ActiveData()
        {
            if (EngineHost._scenes.Contains(EngineHost._active)) return EngineHost._active;
            return EngineHost._scenes.Count > 0 ? EngineHost._scenes[0] : null;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            if (!EngineHost.HasScene(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            // The mode is ignored, so Single loads additively in this stub. Unity's Single unloads
            // every other scene.
            return new AsyncOperation(new SceneData { _name = sceneName }, true);
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            SceneData scene = GetSceneByName(sceneName)._data;
            if (scene == null)
            {
                Debug.LogError("Scene to unload is invalid");
                return null;
            }
            EngineHost._scenes.Remove(scene);
            return new AsyncOperation(scene, false);
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> _calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            _calls.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in _calls.ToArray()) call();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public class PointerEventData
    {
        public Vector2 position;
        public RaycastResult pointerCurrentRaycast;
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1;
    }

    public class Text : MonoBehaviour
    {
        public string text = string.Empty;
    }

    public class Slider : MonoBehaviour
    {
        public float value;
    }

    public class Scrollbar : MonoBehaviour
    {
        public float value;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }

    public class RectOffset
    {
        public int left;
        public int right;
    }

    /// <summary>Places its active children left to right, each after the one before.</summary>
    public class HorizontalLayoutGroup : MonoBehaviour
    {
        public RectOffset padding = new RectOffset();

        private void Update()
        {
            // Positions come only from padding.left and each child's sizeDelta, and they are
            // recomputed every Update. Unity's group also applies spacing, alignment and child
            // size control, and it lays out on layout rebuilds rather than in Update.
            float x = padding.left;
            foreach (Transform child in transform._children)
            {
                RectTransform rt = (RectTransform)child;
                if (!child.gameObject.activeSelf) continue;
                rt.anchoredPosition = new Vector2(x + rt.sizeDelta.x / 2, rt.anchoredPosition.y);
                x += rt.sizeDelta.x;
            }
        }
    }
}
