/*
 * Shows the win or lose screen at the end of a level. Init records the outcome. Enabling the
 * object logs a Finish analytics event, plays the matching clip and turns on that outcome's
 * objects, and disabling hides both sets. Init must run before the object is enabled, because
 * OnEnable reads the flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using calvolor.services;

public class EndLevelUIController : MonoBehaviour
{
    [SerializeField]
    private GameObject[] _losePack;
    [SerializeField]
    private GameObject[] _winPack;
    [SerializeField]
    private AudioClip _loseSound;
    [SerializeField]
    private AudioClip _winSound;

    /// <summary>
    /// Static counters outlive scene loads and instances for the whole session and feed the
    /// analytics label.
    /// </summary>
    private static int _loses = 0;
    private static int _wins = 0;

    private AudioService _audioService;

    private bool _isWin;

    public void Init(bool winState)
    {
        _isWin = winState;
    }

    void Awake()
    {
        _audioService = ServiceManager.GetInstance().GetService<AudioService>();
        // Hides both packs up front so only the chosen one shows once OnEnable runs.
        OnDisable();
    }

    void OnEnable()
    {
        if (_isWin)
        {

            // The prefix increment counts this result before it enters the label, so the first win
            // logs "Wins: 1, Loses: 0".
            Analytics.instance.LogEvent("Finish", SceneManager.GetActiveScene().name, "Victory! Wins: " + ++_wins + ", Loses: " + _loses);
            _audioService.PlaySound(true, _winSound.name, false, _winSound);
            foreach (GameObject go in _winPack)
            {
                go.SetActive(true);
            }
        }
        else
        {
            Analytics.instance.LogEvent("Finish", SceneManager.GetActiveScene().name, "Defeat! Wins: " + _wins + ", Loses: " + ++_loses);
            _audioService.PlaySound(true, _loseSound.name, false, _loseSound);
            foreach (GameObject go in _losePack)
            {
                go.SetActive(true);
            }
        }
    }

    void OnDisable()
    {
        foreach (GameObject go in _winPack)
        {
            go.SetActive(false);
        }
        foreach (GameObject go in _losePack)
        {
            go.SetActive(false);
        }
    }
}
