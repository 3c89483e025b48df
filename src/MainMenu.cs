/*
 * Switches between the main menu panel and the level chooser panel so that one of them is active
 * at a time, and passes configuration and donate clicks to the scene's GameUIController.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    [SerializeField] private GameObject _mainMenu;
    [SerializeField] private GameObject _choseLevel;

    private GameObject _currentPanel;
    private GameUIController _uiController;
    
    private void Awake()
    {
        // Both panels are hidden first, so only the main menu is visible whatever state they were
        // saved in.
        _mainMenu.SetActive(false);
        _choseLevel.SetActive(false);
        _currentPanel = _mainMenu;
        _currentPanel.SetActive(true);
        _uiController = FindObjectOfType<GameUIController>();
    }

    public void OnConfigurationClick()
    {
        _uiController.OnConfigurationClick();
    }

    public void OnDonateClick()
    {
        _uiController.OnDonateClick();
    }

    public void OpenMainMenu()
    {
        OpenPanel(_mainMenu);
    }

    public void OpenChoseLevelPanel()
    {
        // The interstitial is requested before the panel check, so it is also requested when the
        // chooser is already open.
        FindObjectOfType<AppodealADS>().showInterstitial();
        OpenPanel(_choseLevel);
    }

    private void OpenPanel(GameObject panel)
    {
        // Reopening the panel that is already current does nothing.
        if (_currentPanel != panel)
        {
            _currentPanel.SetActive(false);
            _currentPanel = panel;
            _currentPanel.SetActive(true);
        }
    }
}
