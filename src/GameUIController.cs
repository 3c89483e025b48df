/*
 * Drives the game's overlay panels as one current stage: ActivePanel hides the panel of the old
 * stage and shows the panel of the new one. Level changes go through OpenLevel, which shows the
 * loading panel, picks the music and passes the scene to load and the scene to unload to
 * PreloaderUIController; the preloader later calls ShowUI to show the game UI or no panel. Ads are
 * reached through the AppodealADS object found in the scene at each call. The in-app panel is
 * switched on and off directly, outside the stage tracking.
 */
using System;
using calvolor.services;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using Debug = UnityEngine.Debug;

public class GameUIController : MonoBehaviour
{
    private enum GameUIStages
    {
        Off,
        EndLevel,
        PauseGame,
        GameUI,
        Hint,
        Configurations,
        Donate,
        Loading,
        InApp,
    }

    [SerializeField] private GameObject _inApp;
    
    [SerializeField] private GameObject _endLevelPanel;
    [SerializeField] private GameObject _pausePanel;
    [SerializeField] private GameObject _gameUIPanel;
    [SerializeField] private GameObject _loadingPanel;
    [SerializeField] private GameObject _configurationsPanel;
    [SerializeField] private GameObject _hintPanel;
    [SerializeField] private GameObject _donatePanel;

    [SerializeField] private EndLevelUIController _endLevelUiController;

    private ISceneEvents _sceneEvents;

    public ISceneEvents SceneEvents
    {
        get { return _sceneEvents; }
    }
    
    private string _nextSceneName = string.Empty;

    /// <summary>
    /// Static, so the retry count is kept across instances for as long as the app runs.
    /// </summary>
    private static int _restarts;

    private void Start()
    {
        // Opens the menu at launch, so the loading panel is the first stage shown.
        OpenLevel("menu", LoadSceneType.Menu);
        _sceneEvents = _loadingPanel.GetComponent<PreloaderUIController>();
    }


    /// <summary>
    /// The first in-app offer appears after 3 ad shows; later offers appear after every 2.
    /// </summary>
    int limit = 3;
    bool inappShow = false;
    private void Update()
    {
        // When the count reaches the limit and Flag is 0, the count is reset and the in-app panel
        // is shown without changing _currentStage.
        if (AppodealADS.countShows >= limit && FindObjectOfType<AppodealADS>().Flag == 0)
        {
            limit = 2;
            AppodealADS.countShows = 0;
            _inApp.SetActive(true);

        }
    }

    public void OpenLevel(string levelName, LoadSceneType type)
    {
        ActivePanel(GameUIStages.Loading);
        switch (type)
        {
            case LoadSceneType.Menu:
                ServiceManager.GetInstance().GetService<AudioService>().PlayMenuTheme();
                break;
            case LoadSceneType.Game:
                // The integer Random.Range excludes its upper bound, so the track index is 0 to 4.
                ServiceManager.GetInstance().GetService<AudioService>().PlaySoundtrack(Random.Range(0, 5));
                break;
        }
        // Scene index 1 is taken as the scene to unload; with only one scene loaded, the empty
        // name tells the preloader to skip unloading.
        _loadingPanel.GetComponent<PreloaderUIController>().LoadScene(levelName,  SceneManager.sceneCount > 1 ?  SceneManager.GetSceneAt(1).name : string.Empty, type);
    }

    public void OnConfigurationClick()
    {
        ActivePanel(GameUIStages.Configurations);
    }

    public void OnConfigurationsBack()
    {
        ActivePanel(GameUIStages.Off);
    }

    public void OnGameWin(string nextSceneName)
    {
        FindObjectOfType<AppodealADS>().showNonScipp();
        _endLevelUiController.Init(true);
        ActivePanel(GameUIStages.EndLevel);
        // Kept for OnNextClicked, which needs it to pick the following level.
        _nextSceneName = nextSceneName;
    }

    public void ShowUI(LoadSceneType type)
    {
        switch (type)
        {
            case LoadSceneType.Game:
                ActivePanel(GameUIStages.GameUI);
                break;
            case LoadSceneType.Menu:
                ActivePanel(GameUIStages.Off);
                break;
        }
    }

    public void OnGameLose()
    {
        FindObjectOfType<AppodealADS>().showInterstitial();
        _endLevelUiController.Init(false);
        ActivePanel(GameUIStages.EndLevel);
    }

    public void OnBackToMenuClicked()
    {
        ActivePanel(GameUIStages.Off);
        OpenLevel("menu", LoadSceneType.Menu);
    }

    public void OnRetryClicked()
    {
        // Pre-increment, so the first retry logs "Restarts: 1".
        Analytics.instance.LogEvent("Restart", SceneManager.GetActiveScene().name, "Restarts: " +  ++_restarts);
        ActivePanel(GameUIStages.Off);
        // The scene at index 1 is both reloaded here and unloaded by OpenLevel, so the same level
        // is unloaded and then loaded again.
        OpenLevel(SceneManager.GetSceneAt(1).name, LoadSceneType.Game);
    }

    public void OnNextClicked()
    {
        if(_nextSceneName != string.Empty)
        {
            ActivePanel(GameUIStages.Off);
            // The name needs at least two characters followed by an integer; otherwise Substring
            // or Int32.Parse throws. A value of 4 also shows a banner.
            int numberVal = Int32.Parse(_nextSceneName.Substring(2));
            if (numberVal == 4)
            {
                FindObjectOfType<AppodealADS>().showBanner();
            }
          
            OpenLevel(_nextSceneName, LoadSceneType.Game);
        }
        else
        {
            Debug.LogError("GET A SCENE NAME!!!");
        }
        
    }

    public void OnBackToGameClicked()
    {
        ActivePanel(GameUIStages.GameUI);
    }

    public void OnPauseClick()
    {
        ActivePanel(GameUIStages.PauseGame);
    }

    public void OnHintClick()
    {
        ActivePanel(GameUIStages.Hint);
    }

    public void OnDonateClick()
    {
        ActivePanel(GameUIStages.Donate);
    }

    public void OnDonateBack()
    {
        ActivePanel(GameUIStages.Off);
    }

    /// <summary>
    /// Defaults to Off, which ChangeUIState ignores, so the first close does nothing.
    /// </summary>
    private GameUIStages _currentStage;

    /// <summary>
    /// The old panel is hidden before the stage is replaced; the reverse order would hide the new
    /// panel.
    /// </summary>
    private void ActivePanel(GameUIStages stage)
    {
        CloseCurrentUI();
        _currentStage = stage;
        ChangeUIState(_currentStage, true);
    }

    private void CloseCurrentUI()
    {
        ChangeUIState(_currentStage, false);
    }

    /// <summary>
    /// Off has no case, so making it the stage hides the old panel and shows nothing.
    /// </summary>
    private void ChangeUIState(GameUIStages stage, bool state)
    {
        switch (stage)
        {
            case GameUIStages.EndLevel:
                _endLevelPanel.SetActive(state);
                break;
            case GameUIStages.PauseGame:
                _pausePanel.SetActive(state);
                break;
            case GameUIStages.GameUI:
                _gameUIPanel.SetActive(state);
                break;
            case GameUIStages.Loading:
                _loadingPanel.SetActive(state);
                break;
            case GameUIStages.Configurations:
                _configurationsPanel.SetActive(state);
                break;
            case GameUIStages.Hint:
                _hintPanel.SetActive(state);
                break;
            case GameUIStages.Donate:
                _donatePanel.SetActive(state);
                break;
            case GameUIStages.InApp:
                _inApp.SetActive(state);
                break;
        }
    }

    /// <summary>
    /// Hides the in-app panel directly, leaving _currentStage as it was.
    /// </summary>
    public void InAppBack()
    {
        _inApp.SetActive(false);
        print("inapp back");
    }
}
