using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Loads the UI and menu scenes additively while showing progress, then removes the preloader.
/// </summary>
public class PreloadLoading : MonoBehaviour
{
    [SerializeField]
    private Image _load;

    private void Start()
    {
        StartCoroutine(Preload());
    }

    private IEnumerator Preload()
    {
        AsyncOperation operation1 = SceneManager.LoadSceneAsync("UI_Scene", LoadSceneMode.Additive);
        AsyncOperation operation2 = SceneManager.LoadSceneAsync("menu", LoadSceneMode.Additive);

        while (!operation1.isDone || !operation2.isDone)
        {
            // Averages both operations. Async progress stops at 0.9 until activation, so the bar
            // shows about 0.9 before finishing.
            _load.fillAmount = (operation1.progress / 2.0f) + (operation2.progress / 2.0f);
            yield return new WaitForEndOfFrame();
        }

        // The active scene is set only after both loads are done; GetSceneByName would not find an
        // unloaded scene.
        SceneManager.UnloadSceneAsync("preloader");

        SceneManager.SetActiveScene(SceneManager.GetSceneByName("menu"));
    }
}
