/*
 * Runs a phone-call level: one tap takes the phone, then taps place calls to Hil, Bay or Put. Each
 * call plays an animator trigger and timed clips through the shared AudioService. _callsEnabled is
 * one gate for all three calls; it is cleared when a call starts and set again only when a first
 * or second call to Hil or Bay ends. Hil and Bay keep separate counts, and a third call to either
 * loses, while a call to Put completes this level and opens the next.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using calvolor.services;

namespace EvlaLin
{
    public class Level3Controller : MonoBehaviour
    {
        /// <summary>
        /// One-based level numbers; subtracting one gives indices into the level status array, e.g.
        /// 3 and 4 give indices 2 and 3.
        /// </summary>
        [SerializeField] private int _currentLevel;
        [SerializeField] private int _nextLevel;

        [SerializeField] private Animator _anim;

        /// <summary>
        /// Per-step waits in seconds: _takePhoneTime and the first- and second-call times end in
        /// calls being enabled again, the third-call times precede the loss, and _callToPutTime
        /// precedes the win.
        /// </summary>
        [SerializeField] private float _takePhoneTime;
        [SerializeField] private float _callToHil1Time;
        [SerializeField] private float _callToHil2Time;
        [SerializeField] private float _callToHil3Time;
        [SerializeField] private float _callToBay1Time;
        [SerializeField] private float _callToBay2Time;
        [SerializeField] private float _callToBay3Time;
        [SerializeField] private float _callToPutTime;

        [SerializeField] private AudioClip _acCallNo;
        [SerializeField] private AudioClip _acBayFace;
        [SerializeField] private AudioClip _acHilFace;
        [SerializeField] private AudioClip _acArgue;
        [SerializeField] private AudioClip _acTrumpFail;
        [SerializeField] private AudioClip _acHaker;
        [SerializeField] private AudioClip _acTrumpSmile;
        [SerializeField] private AudioClip _acTrumpShift;
        [SerializeField] private AudioClip _acHilArgue;
        /// <summary>
        /// _acTimeCall is the gap between the ring clip and the reply clip of every call;
        /// _acTimeArgue is the extra gap before the fail clip on a third call.
        /// </summary>
        [SerializeField] private float _acTimeCall;
        [SerializeField] private float _acTimeArgue;

        private AudioService _audioService;

        /// <summary>
        /// Set once and never cleared, so this controller takes the phone only once.
        /// </summary>
        private bool _phoneIsTaken;
        private bool _callsEnabled;

        /// <summary>
        /// Incremented before the coroutine starts, so the first call passes 1; after a third call
        /// nothing enables calls again, so values above 3 never reach the switch.
        /// </summary>
        private int _callToHilNum;
        private int _callToBayNum;

        void Start()
        {
            _audioService = calvolor.services.ServiceManager.GetInstance().GetService<calvolor.services.AudioService>();
        }

        public void TapToPhone()
        {
            if (_phoneIsTaken == false)
            {
                _phoneIsTaken = true;
                StartCoroutine(takingPhone());
            }
        }

        public void TapToHil()
        {
            if (_callsEnabled)
            {
                // Cleared before the coroutine starts, so extra taps during a call are ignored;
                // Hil, Bay and Put share this flag, so only one call runs at a time.
                _callsEnabled = false;
                _callToHilNum++;
                StartCoroutine(callToHil(_callToHilNum));
            }
        }

        public void TapToBay()
        {
            if (_callsEnabled)
            {
                _callsEnabled = false;
                _callToBayNum++;
                StartCoroutine(callToBay(_callToBayNum));
            }
        }

        public void TapToPut()
        {
            if (_callsEnabled)
            {
                _callsEnabled = false;
                StartCoroutine(callToPut());
            }
        }

        private IEnumerator takingPhone()
        {
            _anim.SetTrigger("TakePhone");
            yield return new WaitForSeconds(_takePhoneTime);
            _callsEnabled = true;
            Debug.Log("took Phone");
        }

        private IEnumerator callToHil(int num)
        {
            _anim.SetTrigger("Call");
            _audioService.PlaySound(true, _acCallNo.name, false, _acCallNo);
            switch (num)
            {
                case 1:
                    _anim.SetTrigger("CallToHil1");
                    yield return new WaitForSeconds(_acTimeCall);
                    _audioService.PlaySound(true, _acHilFace.name, false, _acHilFace);
                    yield return new WaitForSeconds(_callToHil1Time);
                    _callsEnabled = true;
                    Debug.Log("Hil " + num);
                    break;
                case 2:
                    _anim.SetTrigger("CallToHil2");
                    yield return new WaitForSeconds(_acTimeCall);
                    _audioService.PlaySound(true, _acArgue.name, false, _acArgue);
                    yield return new WaitForSeconds(_callToHil2Time);
                    _callsEnabled = true;
                    Debug.Log("Hil " + num);
                    break;
                case 3:
                    // The third call sets Defeat before firing the same trigger as the second call
                    // and never re-enables calls, so it ends in the loss below; e.g. Hil, Hil,
                    // Bay, Bay, Hil loses on the fifth tap.
                    _anim.SetBool("Defeat", true);
                    _anim.SetTrigger("CallToHil2");
                    yield return new WaitForSeconds(_acTimeCall);
                    _audioService.PlaySound(true, _acArgue.name, false, _acArgue);
                    yield return new WaitForSeconds(_acTimeArgue);
                    _audioService.PlaySound(true, _acTrumpFail.name, false, _acTrumpFail);
                    yield return new WaitForSeconds(_callToHil3Time);
                    Debug.Log("Hil " + num);
                    FindObjectOfType<GameUIController>().OnGameLose();
                    break;
            }
        }

        /// <summary>
        /// Same three-step pattern as callToHil, with its own counter, triggers and face clip;
        /// because the counts are separate, up to four calls can pass before a third call to either
        /// one loses.
        /// </summary>
        private IEnumerator callToBay(int num)
        {
            _anim.SetTrigger("Call");
            _audioService.PlaySound(true, _acCallNo.name, false, _acCallNo);
            switch (num)
            {
                case 1:
                    _anim.SetTrigger("CallToBay1");
                    yield return new WaitForSeconds(_acTimeCall);
                    _audioService.PlaySound(true, _acBayFace.name, false, _acBayFace);
                    yield return new WaitForSeconds(_callToBay1Time);
                    _callsEnabled = true;
                    Debug.Log("Bay " + num);
                    break;
                case 2:
                    _anim.SetTrigger("CallToBay2");
                    yield return new WaitForSeconds(_acTimeCall);
                    _audioService.PlaySound(true, _acArgue.name, false, _acArgue);
                    yield return new WaitForSeconds(_callToBay2Time);
                    _callsEnabled = true;
                    Debug.Log("Bay " + num);
                    break;
                case 3:
                    _anim.SetBool("Defeat", true);
                    _anim.SetTrigger("CallToBay2");
                    yield return new WaitForSeconds(_acTimeCall);
                    _audioService.PlaySound(true, _acArgue.name, false, _acArgue);
                    yield return new WaitForSeconds(_acTimeArgue);
                    _audioService.PlaySound(true, _acTrumpFail.name, false, _acTrumpFail);
                    yield return new WaitForSeconds(_callToBay3Time);
                    Debug.Log("Bay " + num);
                    FindObjectOfType<GameUIController>().OnGameLose();
                    break;
            }
        }

        private IEnumerator callToPut()
        {
            // Put skips the generic Call trigger and can be picked whenever calls are enabled,
            // including after earlier Hil or Bay calls.
            _anim.SetTrigger("CallToPut");
            _audioService.PlaySound(true, _acCallNo.name, false, _acCallNo);
            yield return new WaitForSeconds(_acTimeCall);
            _audioService.PlaySound(true, _acHaker.name, false, _acHaker);
            yield return new WaitForSeconds(_callToPutTime);
            Debug.Log("Put");
            var ls = ServiceManager.GetInstance().GetService<ConfigurationService>().LevelStatusesCtl;
            // The next level is opened only while it is still Closed, so an already Opened or
            // Complited level keeps its status.
            ls[_currentLevel - 1] = LevelStatus.Complited;
            if (ls[_nextLevel - 1] == LevelStatus.Closed)
            {
                ls[_nextLevel - 1] = LevelStatus.Opened;
            }
            // The edited array is set back through the property, so the service receives it even
            // if the getter handed out a copy.
            ServiceManager.GetInstance().GetService<ConfigurationService>().LevelStatusesCtl = ls;
            FindObjectOfType<GameUIController>().OnGameWin("L_04");
        }

        /// <summary>
        /// Public sound hooks with the same names as Level3SoundEvent's methods; each uses the
        /// AudioService fetched in Start, so none may run before Start.
        /// </summary>
        public void SoundTrumpSmile()
        {
            _audioService.PlaySound(true, _acTrumpSmile.name, false, _acTrumpSmile);
        }

        public void SoundacTrumpShift()
        {
            _audioService.PlaySound(true, _acTrumpShift.name, false, _acTrumpShift);
        }

        public void SoundHilArgue()
        {
            _audioService.PlaySound(true, _acHilArgue.name, false, _acHilArgue);
        }
    }
}
