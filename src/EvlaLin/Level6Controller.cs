/*
 * Runs a level won only by three actions in order: tap the spoon, move the food to the spoon, then
 * move the spoon to Justin. Each action starts one animation coroutine and closes _screenEnabled.
 * win1 and win2 open it again after their timers, while every other coroutine ends the level.
 * _justinEnabled and _spoonEnabled track progress: tapping Justin before the spoon, tapping the
 * food before it reaches the spoon, or tapping the food or Chris after it has, all lose.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using calvolor.services;

namespace EvlaLin
{
    public class Level6Controller : MonoBehaviour
    {
        [SerializeField] private int _currentLevel;
        [SerializeField] private int _nextLevel;

        [SerializeField] private Animator _anim;

        [SerializeField] private float _lose1Time1;
        [SerializeField] private float _lose1Time2;
        [SerializeField] private float _lose2Time1;
        [SerializeField] private float _lose2Time2;
        [SerializeField] private float _lose2Time3;
        [SerializeField] private float _winTime1;
        [SerializeField] private float _winTime2;
        [SerializeField] private float _winTime3;
        [SerializeField] private float _winLoseTime;

        [SerializeField] private AudioClip[] _audioClips;

        private AudioService _audioService;

        /// <summary>
        /// Set only by win2, once the food is on the spoon; it enables the final move and turns
        /// taps on the food or Chris into the winLose loss.
        /// </summary>
        private bool _spoonEnabled;
        private bool _screenEnabled = true;
        /// <summary>
        /// Cleared by the spoon tap, so a tap on Justin loses only before that, and the food moves
        /// to the spoon only after it.
        /// </summary>
        private bool _justinEnabled = true;

        void Start()
        {
            _audioService = calvolor.services.ServiceManager.GetInstance().GetService<calvolor.services.AudioService>();
        }

        public void TapToJustin()
        {
            if (_screenEnabled && _justinEnabled)
            {
                _screenEnabled = false;
                StartCoroutine(lose2());
            }
        }

        public void TapToFood()
        {
            if (_screenEnabled)
            {
                _screenEnabled = false;
                // This tap loses either way; _spoonEnabled only picks which losing animation
                // plays.
                if (_spoonEnabled)
                {
                    StartCoroutine(winLose());
                }
                else
                {
                    StartCoroutine(lose1());
                }
            }
        }

        public void TapToChris()
        {
            if (_screenEnabled && _spoonEnabled)
            {
                _screenEnabled = false;
                StartCoroutine(winLose());
            }
        }

        public void TapToSpoon()
        {
            if (_screenEnabled)
            {
                _screenEnabled = false;
                _justinEnabled = false;
                StartCoroutine(win1());
            }

        }

        public void MoveFoodToSpoon()
        {
            // !_justinEnabled means the spoon was tapped, so this move is refused before that.
            if (_screenEnabled && !_justinEnabled)
            {
                _screenEnabled = false;
                StartCoroutine(win2());
            }

        }

        public void MoveSpoonToJustin()
        {
            if (_screenEnabled && _spoonEnabled)
            {
                _screenEnabled = false;
                StartCoroutine(win3());
            }

        }

        private IEnumerator lose1()
        {
            _anim.SetTrigger("Lose1Begin");
            yield return new WaitForSeconds(_lose1Time1);
            _anim.SetTrigger("Lose1End");
            yield return new WaitForSeconds(_lose1Time2);
            FindObjectOfType<GameUIController>().OnGameLose();
        }

        private IEnumerator lose2()
        {
            _anim.SetTrigger("Lose2Begin");
            yield return new WaitForSeconds(_lose2Time1);
            _anim.SetTrigger("StopCM");
            yield return new WaitForSeconds(_lose2Time2);
            _anim.SetTrigger("Lose2End");
            yield return new WaitForSeconds(_lose2Time3);
            FindObjectOfType<GameUIController>().OnGameLose();
        }

        private IEnumerator win1()
        {
            _anim.SetTrigger("Win1");
            yield return new WaitForSeconds(_winTime1);
            // win1 only reopens input; the next step is gated by _justinEnabled, which TapToSpoon
            // already cleared.
            _screenEnabled = true;
        }

        private IEnumerator win2()
        {
            _anim.SetTrigger("Win2");
            yield return new WaitForSeconds(_winTime2);
            _spoonEnabled = true;
            _screenEnabled = true;
        }

        private IEnumerator winLose()
        {
            _anim.SetTrigger("WinLose");
            yield return new WaitForSeconds(_winLoseTime);
            FindObjectOfType<GameUIController>().OnGameLose();
        }

        private IEnumerator win3()
        {
            _anim.SetTrigger("Win3");
            yield return new WaitForSeconds(_winTime3);
            var ls = ServiceManager.GetInstance().GetService<ConfigurationService>().LevelStatusesCtl;
            // E.g. _currentLevel 6 and _nextLevel 7 update indices 5 and 6; the next level is
            // opened only while still Closed, and the array is set back through the property.
            ls[_currentLevel - 1] = LevelStatus.Complited;
            if (ls[_nextLevel - 1] == LevelStatus.Closed)
            {
                ls[_nextLevel - 1] = LevelStatus.Opened;
            }
            ServiceManager.GetInstance().GetService<ConfigurationService>().LevelStatusesCtl = ls;
            FindObjectOfType<GameUIController>().OnGameWin("L_07");
        }

        /// <summary>
        /// Public sound hooks for Level6SoundEvent; clip indices are 0 eating, 1 put spoon, 2
        /// attach2, 3 joice and 4 attach1, so _audioClips needs five entries.
        /// </summary>
        public void SoundPutSpoon()
        {
            _audioService.PlaySound(true, _audioClips[1].name, false, _audioClips[1]);
        }

        public void SoundEating()
        {
            _audioService.PlaySound(true, _audioClips[0].name, false, _audioClips[0]);
        }

        public void SoundJoice()
        {
            _audioService.PlaySound(true, _audioClips[3].name, false, _audioClips[3]);
        }

        public void SoundAttach1()
        {
            _audioService.PlaySound(true, _audioClips[4].name, false, _audioClips[4]);
        }

        public void SoundAttach2()
        {
            _audioService.PlaySound(true, _audioClips[2].name, false, _audioClips[2]);
        }
    }
}
