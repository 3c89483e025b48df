/*
 * Runs this level's tap puzzle: taps start coroutines that play animator triggers, wait serialized
 * durations and end in a win or loss reported to GameUIController. _screenEnabled gates input, so
 * taps are dropped while a coroutine holds it false. Reporter 1 must get up before pushes count,
 * and the first push opens a timed window in which a second push wins. Tapping the bush before the
 * first push, missing that window, or getting both other reporters up loses. The object joins
 * GameUIController's scene events on enable and leaves them in OnSceneUnloaded.
 */
using calvolor.services;
using System.Collections;
using UnityEngine;

namespace EvlaLin
{
    public class Level13Controller : MonoBehaviour, IOnSceneActionsListener
    {
        [SerializeField] int _currentLevel;
        [SerializeField] int _nextLevel;

        [SerializeField] Animator _anim;

        [SerializeField] float _reporter1Time;
        [SerializeField] float _reporter1Push1Time;
        [SerializeField] float _reporter1PushInterval;
        [SerializeField] float _reporter1Push2Time;

        [SerializeField] float _reporter2Time;

        [SerializeField] float _reporter3Time;

        [SerializeField] float _loseOtherReporterTime;

        [SerializeField] float _loseBushSpeechTime;
        [SerializeField] float _loseTapBushTime;

        [SerializeField] float _loseTimeIsOut;
        [SerializeField] float _winTime;

        [SerializeField] AudioClip[] _audioClips;
        private AudioService _audioService;

        private IOnSceneActionsListener _exitListener;


        private bool _screenEnabled = true;

        private bool _reporter1IsReady;

        private bool _attach1Done;
        private bool _push2Enabled;
        /// <summary>
        /// Set by the second push before attack2 starts; attack1 reads it when the push window
        /// closes to decide whether to lose.
        /// </summary>
        private bool _win;

        /// <summary>
        /// Set by whichever of reporters 2 and 3 finishes getting up first; the next one to finish
        /// loses the level.
        /// </summary>
        private bool _otherReporterGotUp;

        private void OnEnable()
        {
            Object.FindObjectOfType<GameUIController>().SceneEvents.AddListener(this);
        }

        void Start()
        {
            _audioService = ServiceManager.GetInstance().GetService<AudioService>();
        }

        public void TapToReporter1()
        {
            if (_screenEnabled)
            {
                _screenEnabled = false;
                StartCoroutine(reporter1GetUp());
            }
        }

        public void TapToReporter2()
        {
            if (_screenEnabled)
            {
                _screenEnabled = false;
                StartCoroutine(reporter2GetUp());
            }
        }
        public void TapToReporter3()
        {
            if (_screenEnabled)
            {
                _screenEnabled = false;
                StartCoroutine(reporter3GetUp());
            }
        }

        public void TapToBush()
        {
            if (_screenEnabled && !_attach1Done)
            {
                _screenEnabled = false;
                StartCoroutine(loseTapToBush());
            }
        }

        /// <summary>
        /// Takes effect only after reporter1GetUp has finished. The first accepted push starts
        /// attack1. A later push counts only while attack1 holds _push2Enabled true, between
        /// BushDrop1 and the end of _reporter1PushInterval.
        /// </summary>
        public void Reporter1Push()
        {
            if (_screenEnabled && _reporter1IsReady)
            {
                _screenEnabled = false;
                if (!_attach1Done)
                {
                    StartCoroutine(attack1());
                }
                else if (_push2Enabled)
                {
                    _win = true;
                    StartCoroutine(attack2());
                }
            }
        }

        IEnumerator reporter1GetUp()
        {
            _anim.SetTrigger("R1Up");
            yield return new WaitForSeconds(_reporter1Time);
            _reporter1IsReady = true;
            Debug.Log("_screenEnabled");
            _screenEnabled = true;
        }

        IEnumerator reporter2GetUp()
        {
            _anim.SetTrigger("R2Up");
            yield return new WaitForSeconds(_reporter2Time);
            StartCoroutine(checkLoseOtherReporter());
        }

        IEnumerator reporter3GetUp()
        {
            _anim.SetTrigger("R3Up");
            yield return new WaitForSeconds(_reporter3Time);
            StartCoroutine(checkLoseOtherReporter());
        }

        /// <summary>
        /// Runs once for each finished reporter 2 or 3 get-up, whichever reporter it is, so a
        /// second tap on the same reporter also reaches the lose branch. The first call hands input
        /// back. The second leaves input off, waits _loseOtherReporterTime and reports a loss.
        /// </summary>
        IEnumerator checkLoseOtherReporter()
        {
            if (!_otherReporterGotUp)
            {
                _otherReporterGotUp = true;
                _screenEnabled = true;
                Debug.Log("screen enabled");
            }
            else
            {
                yield return new WaitForSeconds(_loseOtherReporterTime);
                Debug.Log("lose");
                FindObjectOfType<GameUIController>().OnGameLose();
                //lose
            }
        }

        IEnumerator loseTapToBush()
        {
            _anim.SetTrigger("BushSpeech");
            yield return new WaitForSeconds(_loseBushSpeechTime);
            _anim.SetTrigger("BushSpeechEnd");
            yield return new WaitForSeconds(_loseTapBushTime);
            Debug.Log("lose");
            FindObjectOfType<GameUIController>().OnGameLose();
            //lose
        }

        IEnumerator attack1()
        {
            _attach1Done = true;
            _anim.SetTrigger("R1Push1");
            yield return new WaitForSeconds(_reporter1Push1Time);
            Debug.Log("try 1");
            _anim.SetTrigger("BushDrop1");
            _push2Enabled = true;
            // Input is handed back here so the second push can be accepted during the interval
            // below.
            _screenEnabled = true;

            yield return new WaitForSeconds(_reporter1PushInterval);

            // If Reporter1Push has not set _win within the interval, input and the second push are
            // shut off before the defeat animation, so a late tap cannot start attack2.
            if (!_win)
            {
                _screenEnabled = false;
                _push2Enabled = false;
                _anim.SetTrigger("R1Defeat");

                yield return new WaitForSeconds(_loseTimeIsOut);
                Debug.Log("lose");
                FindObjectOfType<GameUIController>().OnGameLose();
                //lose
            }
        }

        IEnumerator attack2()
        {
            _anim.SetTrigger("R1Push2");
            yield return new WaitForSeconds(_reporter1Push2Time);
            _anim.SetTrigger("BushDrop2");

            Debug.Log("end");


            yield return new WaitForSeconds(_winTime);
            Debug.Log("win");
            //win
            LevelStatus[] ls = ServiceManager.GetInstance().GetService<ConfigurationService>().LevelStatusesCtl;
            ls[_currentLevel - 1] = LevelStatus.Complited;
            if (ls[_nextLevel - 1] == LevelStatus.Closed)
            {
                ls[_nextLevel - 1] = LevelStatus.Opened;
            }
            ServiceManager.GetInstance().GetService<ConfigurationService>().LevelStatusesCtl = ls;
            FindObjectOfType<GameUIController>().OnGameWin("L_10");
        }

        /// <summary>
        /// The Sound methods map to _audioClips by index: 0 push, 1 bush shift, 2 fall, 3
        /// knock-down, 4 goal, 5 bush speech, 6 the other speech. The array needs at least seven
        /// entries.
        /// </summary>
        public void SoundPush()
        {
            _audioService.PlaySound(true, _audioClips[0].name, false, _audioClips[0]);
        }

        public void SoundBushShift()
        {
            _audioService.PlaySound(true, _audioClips[1].name, false, _audioClips[1]);
        }

        public void SoundMuntazarKnockDown()
        {
            _audioService.PlaySound(true, _audioClips[3].name, false, _audioClips[3]);
        }

        public void SoundMuntazarFall()
        {
            _audioService.PlaySound(true, _audioClips[2].name, false, _audioClips[2]);
        }

        public void SoundGoal()
        {
            _audioService.PlaySound(true, _audioClips[4].name, false, _audioClips[4]);
        }

        public void SoundBushSpeech()
        {
            _audioService.PlaySound(true, _audioClips[5].name, false, _audioClips[5]);
        }

        public void SoundMuntazarSpeech()
        {
            _audioService.PlaySound(true, _audioClips[6].name, false, _audioClips[6]);
        }

        /// <summary>
        /// Clips 5 and 6, the two speech sounds, are passed again with false as the first argument,
        /// where the Sound methods pass true. Then the controller removes itself from the
        /// SceneEvents it joined in OnEnable.
        /// </summary>
        public void OnSceneUnloaded()
        {
            _audioService.PlaySound(false, _audioClips[5].name, false, _audioClips[5]);
            _audioService.PlaySound(false, _audioClips[6].name, false, _audioClips[6]);
            Object.FindObjectOfType<GameUIController>().SceneEvents.RemoveListener(this);
        }
    }
}
