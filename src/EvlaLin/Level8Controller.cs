/*
 * Runs a two-character tap level on two animators. Bush must first be swiped to take the sign,
 * then tapped to attach it, after which a tap on Arnold wins. Each action starts a coroutine that
 * clears _screenEnabled, plays a trigger and waits a serialized time before giving input back, so
 * taps during an animation are dropped. Taps that come at the wrong moment count as smiles, and a
 * third smile on either character loses the level.
 */
using calvolor.services;
using System.Collections;
using UnityEngine;

namespace EvlaLin
{
    public class Level8Controller : MonoBehaviour
    {
        [SerializeField] int _currentLevel;
        [SerializeField] int _nextLevel;

        [SerializeField] Animator _arnold;
        [SerializeField] Animator _bush;

        [SerializeField] float _arnSmileTime;

        [SerializeField] float _bushSmileTime;
        [SerializeField] float _bushPrepareTime;
        [SerializeField] float _bushExecuteTime;
        [SerializeField] float _bushFailTime;
        [SerializeField] float _arnWinTime;

        [SerializeField] AudioClip[] _audioClips;
        private AudioService _audioService;

        private bool _screenEnabled = true;

        /// <summary>
        /// _bushIsReady is set by bushPrepare and _bushDone by the attach in bushAction; together
        /// they decide which branch each tap takes.
        /// </summary>
        private bool _bushIsReady;
        private bool _bushDone;
        /// <summary>
        /// Separate counters for wrong taps on each character, never reset; the third one on either
        /// side loses.
        /// </summary>
        private int _arnTapsNum;
        private int _bushTapsNum;

        private void Start()
        {
            _audioService = ServiceManager.GetInstance().GetService<AudioService>();
        }

        public void TapToArnold()
        {
            if (_screenEnabled)
            {
                StartCoroutine(arnAction());
            }
        }
        /// <summary>
        /// Unlike TapToArnold, these two start their coroutine unguarded; the coroutine itself
        /// checks _screenEnabled and does nothing if input is off.
        /// </summary>
        public void TapToBush()
        {
            StartCoroutine(bushAction());
        }

        public void SwipeBush()
        {
            StartCoroutine(bushPrepare());
        }

        private IEnumerator arnAction()
        {
            if (_screenEnabled)
            {
                if (!_bushDone)
                {
                    _screenEnabled = false;
                    _arnTapsNum++;
                    _arnold.SetTrigger("Smile");
                    yield return new WaitForSeconds(_arnSmileTime);
                    // For example, after the first and second early taps on Arnold, input comes
                    // back after the smile. The third plays Bush's Fail trigger, waits
                    // _bushFailTime and reports a loss with input still off.
                    if (_arnTapsNum < 3)
                    {
                        _screenEnabled = true;
                    }
                    else
                    {
                        _bush.SetTrigger("Fail");
                        yield return new WaitForSeconds(_bushFailTime);
                        Debug.Log("lose");
                        FindObjectOfType<GameUIController>().OnGameLose();
                        //Load lose
                    }
                }
                else
                {
                    _screenEnabled = false;
                    _arnold.SetTrigger("Win");
                    yield return new WaitForSeconds(_arnWinTime);
                    Debug.Log("Win");
                    // Level numbers are 1-based, and the next level only moves from Closed to
                    // Opened, as in Level13Controller.
                    LevelStatus[] ls = ServiceManager.GetInstance().GetService<ConfigurationService>().LevelStatusesCtl;
                    ls[_currentLevel - 1] = LevelStatus.Complited;
                    if (ls[_nextLevel - 1] == LevelStatus.Closed)
                    {
                        ls[_nextLevel - 1] = LevelStatus.Opened;
                    }
                    ServiceManager.GetInstance().GetService<ConfigurationService>().LevelStatusesCtl = ls;
                    FindObjectOfType<GameUIController>().OnGameWin("L_09");
                }
            }
            //Load win

        }

        private IEnumerator bushAction()
        {
            if (_screenEnabled)
            {
                _screenEnabled = false;
                // A tap counts as the attach only after bushPrepare has finished, and only once.
                // Any other bush tap, including one after the attach, is a smile that adds to
                // _bushTapsNum.
                if (_bushIsReady && !_bushDone)
                {
                    _bush.SetTrigger("AttachSign");
                    yield return new WaitForSeconds(_bushExecuteTime);
                    _bushDone = true;
                    _screenEnabled = true;
                }
                else
                {
                    _bushTapsNum++;
                    _bush.SetTrigger("Smile");
                    yield return new WaitForSeconds(_bushSmileTime);
                    if (_bushTapsNum < 3)
                    {
                        _screenEnabled = true;
                    }
                    else
                    {
                        yield return new WaitForSeconds(_bushFailTime);
                        Debug.Log("lose");
                        FindObjectOfType<GameUIController>().OnGameLose();
                        // LOSE
                    }
                }
            }
        }

        private IEnumerator bushPrepare()
        {
            if (_screenEnabled)
            {
                _screenEnabled = false;
                _bush.SetTrigger("TakeSign");
                yield return new WaitForSeconds(_bushPrepareTime);
                Debug.Log("_bushIsReady = true");
                _bushIsReady = true;
                _screenEnabled = true;
            }
        }

        public void SoundTakeSign()
        {
            _audioService.PlaySound(true, _audioClips[1].name, false, _audioClips[1]);
        }

        public void SoundAppearSign()
        {
            _audioService.PlaySound(true, _audioClips[2].name, false, _audioClips[2]);
        }

        public void SoundI_llBeBack()
        {
            _audioService.PlaySound(true, _audioClips[0].name, false, _audioClips[0]);
        }

        public void SoundHidding()
        {
            _audioService.PlaySound(true, _audioClips[3].name, false, _audioClips[3]);
        }

        public void SoundBushSmile()
        {
            _audioService.PlaySound(true, _audioClips[4].name, false, _audioClips[4]);
        }

        public void SoundArnoldGlasses()
        {
            _audioService.PlaySound(true, _audioClips[5].name, false, _audioClips[5]);
        }
    }
}
