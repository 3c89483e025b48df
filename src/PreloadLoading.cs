/*
 * Loads the UI and menu scenes additively while filling _load with their averaged progress, then
 * unloads the preloader scene and makes menu the active scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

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
        AsyncOperation uiSceneLoad = SceneManager.LoadSceneAsync("UI_Scene", LoadSceneMode.Additive);
        AsyncOperation menuLoad = SceneManager.LoadSceneAsync("menu", LoadSceneMode.Additive);

        while (!uiSceneLoad.isDone || !menuLoad.isDone)
        {
            // Each scene counts for half, so progress values of 0.9 and 0.5 fill the image to 0.7.
            _load.fillAmount = (uiSceneLoad.progress / 2.0f) + (menuLoad.progress / 2.0f);
            yield return new WaitForEndOfFrame();
        }

        SceneManager.UnloadSceneAsync("preloader");

        SceneManager.SetActiveScene(SceneManager.GetSceneByName("menu"));
    }
}
