using System.Collections;
using UnityEngine;

namespace EvlaLin {
    /// <summary>
    /// Level 7 controller
    /// </summary>
    public class Level7Controller : MonoBehaviour {
        [SerializeField] private int _currentLevel;
        [SerializeField] private int _nextLevel;

        /// <summary>
        /// Аниматор
        /// </summary>
        [SerializeField] private Animator _anim;
        /// <summary>
        /// Свернутый подтяжками постер
        /// </summary>
        [SerializeField] private GameObject _posterRolled;
        /// <summary>
        /// Задержка перед выходом со сцены
        /// </summary>
        [SerializeField] private float _movBefExitTime;
        /// <summary>
        /// Задержка перед вызовом панели завершения в случае проигрыша
        /// </summary>
        [SerializeField] private float _movLoseTime;
        /// <summary>
        /// Задержка перед вызовом панели завершения в случае выигрыша
        /// </summary>
        [SerializeField] private float _movWinTime;
        /// <summary>
        /// Аудиоклипы.
        /// </summary>
        [SerializeField] private AudioClip[] _audioClips;

        /// <summary>
        /// Сервис аудио.
        /// </summary>
        private calvolor.services.AudioService _audioService;
        /// <summary>
        /// Если игра выиграна
        /// </summary>
        private bool _win;
        /// <summary>
        /// Активен ли уровенть
        /// </summary>
        private bool _enabled = true;
        /// <summary>
        /// Получает сервис аудио и запускает ожидание выхода
        /// </summary>
        private void Start()
        {
            // Every sound method and OnDestroy use this service, so it has to be set before any of
            // them runs.
            _audioService = calvolor.services.ServiceManager.GetInstance().GetService<calvolor.services.AudioService>();
            // The level timer starts once. After _movBefExitTime seconds the outcome is fixed from
            // _win.
            StartCoroutine(waitExit());
        }
        
        /// <summary>
        /// Остановка звуков при выходе (при рестарте, при переходе на другую сцену).
        /// </summary>
        private void OnDestroy()
        {
            // This plays the same clip as SoundHail, but passes false as the first argument.
            _audioService.PlaySound(false, _audioClips[0].name, false, _audioClips[0]);
        }
        #region Metods
        /// <summary>
        /// Drag&Drop - постер
        /// </summary>
    public void PosterDragAndDrop() {
            Debug.Log("PosterDragAndDrop()");
	        // _enabled lets only the first drop count. It is also cleared when the timer runs out,
	        // so a late drop does nothing.
	        if (_enabled) 
	        {
	            // This only records the win. The win panel still waits for the timer in waitExit.
	            _win = true;
                _posterRolled.SetActive(false);
                _anim.SetBool("PosterAppear", true);
                _enabled = false;
            }
        }

        /// <summary>
        /// Жданем и уход со сцены
        /// </summary>
        /// <returns></returns>
        IEnumerator waitExit()
        {
            yield return new WaitForSeconds(_movBefExitTime);
            // Input is closed before _win is read, so the result cannot change after this point.
            _enabled = false;
            Debug.Log("Exit");

            if (!_win)
            {
                StartCoroutine(waitLose());
            }
            else
            {
                StartCoroutine(waitWin());                    
            }
        }

        /// <summary>
        /// Обработка проигрыша
        /// </summary>
        /// <returns></returns>
        IEnumerator waitLose()
        {
            // The lose panel appears _movBefExitTime + _movLoseTime after Start, for example 10 +
            // 2 = 12 seconds.
            yield return new WaitForSeconds(_movLoseTime);
            Debug.Log("lose");
            FindObjectOfType<GameUIController>().OnGameLose();
        }

        /// <summary>
        /// Обработка победы
        /// </summary>
        /// <returns></returns>
        IEnumerator waitWin()
        {
            yield return new WaitForSeconds(_movWinTime);
            Debug.Log("win");
            calvolor.services.ConfigurationService configurationService = calvolor.services.ServiceManager.GetInstance().GetService<calvolor.services.ConfigurationService>();
            calvolor.services.LevelStatus[] levelStatuses = configurationService.LevelStatusesCtl;
            // Level numbers start at 1, so level 7 is index 6. Both _currentLevel and _nextLevel
            // must be within 1..array length.
            levelStatuses[_currentLevel - 1] = calvolor.services.LevelStatus.Complited;
            // Only a Closed level is promoted, so a level that is already completed keeps its
            // status.
            if (levelStatuses[_nextLevel - 1] == calvolor.services.LevelStatus.Closed)
            {
                levelStatuses[_nextLevel - 1] = calvolor.services.LevelStatus.Opened;
            }
            // The array is assigned back through the property, so its setter runs with the updated
            // statuses.
            configurationService.LevelStatusesCtl = levelStatuses;
            // The key uses the HintData "L_NN" form. It is fixed here and not built from
            // _nextLevel.
            FindObjectOfType<GameUIController>().OnGameWin("L_08");
        }
        #endregion

        #region Sounds
        /// <summary>
        /// Clip indexes are fixed: 0 hail, 1 open door, 2 beat door, 3 poster, 4 step. _audioClips
        /// needs at least five entries.
        /// </summary>
        public void SoundStep()
        {
            _audioService.PlaySound(true, _audioClips[4].name, false, _audioClips[4]);
        }

        public void SoundHail()
        {
            _audioService.PlaySound(true, _audioClips[0].name, false, _audioClips[0]);
        }

        public void SoundPoster()
        {
            _audioService.PlaySound(true, _audioClips[3].name, false, _audioClips[3]);
        }

        public void SoundOpenDoor()
        {
            _audioService.PlaySound(true, _audioClips[1].name, false, _audioClips[1]);
        }

        public void SoundBeetTheDoor()
        {
            _audioService.PlaySound(true, _audioClips[2].name, false, _audioClips[2]);
        }
        #endregion
    }
}
