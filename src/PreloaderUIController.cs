/*
 * Unloads the previous scene, loads the next one additively and fills a progress image while both
 * run, then tells GameUIController which UI to show. LoadScene starts two coroutines together: one
 * unloads and then loads, and one watches the shared _loadVal and _unloadVal and finishes once
 * both reach 0.9. Listeners are notified after the unload and before the load starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PreloaderUIController : MonoBehaviour, ISceneEvents
{
    [SerializeField] private Image _load;
    [SerializeField] private GameUIController _ui;

    [SerializeField] private List<IOnSceneActionsListener> _sceneActionsListeners;

    private float _loadVal;
    private float _unloadVal;

    private void Awake()
    {
        if (_sceneActionsListeners == null)
        {
            _sceneActionsListeners = new List<IOnSceneActionsListener>();
        }
    }

    public void LoadScene(string loadScene, string unloadScene, LoadSceneType type)
    {
        StartCoroutine(IEUnloadScene(unloadScene, loadScene));
        StartCoroutine(IESyncAndShow(type));
    }


    IEnumerator IELoadScene(string loadScene)
    {
        // Additive, so the scenes already loaded, this UI's included, stay loaded.
        AsyncOperation load =SceneManager.LoadSceneAsync(loadScene,
            LoadSceneMode.Additive);
        while (!load.isDone)
        {
            _loadVal = load.progress;
            yield return new WaitForEndOfFrame();
        }
    }

    IEnumerator IEUnloadScene(string unloadScene, string loadScene)
    {
        // An empty name skips the unload entirely.
        if (!unloadScene.Equals(string.Empty))
        {
            AsyncOperation unload = SceneManager.UnloadSceneAsync(unloadScene);

            while (!unload.isDone)
            {
                _unloadVal = unload.progress;
                yield return new WaitForEndOfFrame();
            }
        }

        NotifySceneUnloaded();
        // Set to 0.9 so the watcher also sees the unload as done when it was skipped.
        _unloadVal = 0.9f;
        StartCoroutine(IELoadScene(loadScene));
    }

    IEnumerator IESyncAndShow(LoadSceneType type)
    {
        float timeFill = 0;

        while(true)
        {
            // Both must reach 0.9 before the bar finishes its fill and the UI is switched.
            if(_loadVal >= 0.9f && _unloadVal >= 0.9f)
            {
                while (_load.fillAmount < 1)
                {
                    timeFill += Time.deltaTime * 0.1f;
                    // The bar is half load plus half unload, plus timeFill, which grows 0.1 per second.
                    // With both at 0.9 the bar shows 0.9, and the last 0.1 takes about one second.
                    _load.fillAmount = _loadVal / 2 + _unloadVal / 2 + timeFill;
                    yield return new WaitForEndOfFrame();
                }

                LoadSceneByType(type);
                break;
            }
            // Until then the bar shows the average: a load at 0.4 and an unload at 0.9 show 0.65.
            _load.fillAmount = _loadVal / 2 + _unloadVal / 2;
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Resets the shared values so the next LoadScene starts from an empty bar.
    /// </summary>
    private void LoadSceneByType(LoadSceneType type)
    {
        _ui.ShowUI(type);
        _loadVal = 0;
        _unloadVal = 0;
        _load.fillAmount = 0;
    }

    private void NotifySceneUnloaded()
    {
        for (int i = 0; i < _sceneActionsListeners.Count; i++)
        {
            _sceneActionsListeners[i].OnSceneUnloaded();
        }
    }

    public void AddListener(IOnSceneActionsListener listener)
    {
        // Created here as well, in case this is called before Awake.
        if (_sceneActionsListeners == null)
        {
            _sceneActionsListeners = new List<IOnSceneActionsListener>();
        }

        // A listener already in the list is not added again.
        if (_sceneActionsListeners.Contains(listener))
        {
            return;
        }
        
        _sceneActionsListeners.Add(listener);
    }

    public void RemoveListener(IOnSceneActionsListener listener)
    {
        if (_sceneActionsListeners == null)
        {
            _sceneActionsListeners = new List<IOnSceneActionsListener>();
        }
        
        // Removing a listener that is not in the list does nothing.
        if (_sceneActionsListeners.Contains(listener))
        {
            _sceneActionsListeners.Remove(listener);
        }
    }
}
