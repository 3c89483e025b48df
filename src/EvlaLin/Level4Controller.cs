/*
 * Drives a timed level: the player must halt Merkel on the way out, charge Helpman while she
 * waits, then tap her again to win. MerkelTapping is the single tap handler and picks its action
 * from the progress flags. Chained coroutines move the scene on timers through stand-up, a stop
 * check, a waiting period and a waiting-exit check. _screenEnabled blocks input while charging or
 * ending animations run. Every timer path that no winning tap ends reaches playAnimationsExit and
 * the loss.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using calvolor.services;

namespace EvlaLin
{
    public class Level4Controller : MonoBehaviour
    {
        [SerializeField] private int _currentLevel;
        [SerializeField] private int _nextLevel;

        [SerializeField] private Animator _merkel;
        [SerializeField] private Animator _helpman;

        [SerializeField] private float _messageTime;
        [SerializeField] private float _stopTime;
        [SerializeField] private float _waitingTime;
        [SerializeField] private float _waitingExitTime;
        [SerializeField] private float _exitTime;
        [SerializeField] private float _chargeTime;
        [SerializeField] private float _doorInterval;
        [SerializeField] private float _finishInterval;
        [SerializeField] private float _winTime;

        [SerializeField] private AudioClip _acMStep;
        [SerializeField] private AudioClip _acMQuestion;
        [SerializeField] private AudioClip _acMOpenDoor;
        [SerializeField] private AudioClip _acMCloseDoor;
        [SerializeField] private AudioClip _acHLaugh;
        [SerializeField] private AudioClip _acHCharge;
        [SerializeField] private AudioClip _acHAttach;

        private AudioService _audioService;

        /// <summary>
        /// Input gate for both tap handlers; charging, exit and finish clear it.
        /// </summary>
        private bool _screenEnabled = true;

        private bool _merkelSteps;
        /// <summary>
        /// _merkelStarted is set by the first tap; _merkelStop is set by a tap before the stop
        /// check; _merkelStopped is set once that check passes; _merkelNeedWait is set while the
        /// waiting-exit check should still lose; _helpmanCanCharge holds from the end of the
        /// waiting time until exit; _helpmanCharged is set once a charge finishes.
        /// </summary>
        private bool _merkelStarted;
        private bool _merkelStop;
        private bool _merkelStopped;
        private bool _merkelNeedWait;
        private bool _helpmanCanCharge;
        private bool _helpmanCharged;

        void Start()
        {
            _audioService = calvolor.services.ServiceManager.GetInstance().GetService<calvolor.services.AudioService>();
        }

        public void HelpmanSweeping()
        {
            // Charging opens only after the waiting time and before any exit; e.g. with
            // _waitingTime 2 and _waitingExitTime 3, the window runs from 2 to 5 seconds after
            // Merkel stops, and the charge and the winning tap must both fit in it.
            if (_screenEnabled && _helpmanCanCharge)
            {
                _screenEnabled = false;
                Debug.Log("HelpmanIsSweeping() !");
                StartCoroutine(charging());
            }
        }

        IEnumerator charging()
        {
            _helpman.SetTrigger("Charge");
            yield return new WaitForSeconds(_chargeTime);
            Debug.Log("Charge");
            _helpmanCharged = true;
            // Input opens again only if Merkel has not started to go out meanwhile.
            _screenEnabled = _helpmanCanCharge;

        }

        public void MerkelTapping()
        {
            if (_screenEnabled)
            {
                // The branches follow progress, so the same tap means start, stop, win or an early
                // release.
                if (!_merkelStarted)
                {
                    _merkelStarted = true;
                    StartCoroutine(playAnimationsStandUp());
                }
                else if (!_merkelStopped)
                {
                    //tap during going
                    _merkelStop = true;
                }
                else if (_helpmanCharged)
                {
                    //tap during charging
                    StartCoroutine(finish());
                }
                else
                {
                    // A tap after stopping but before a finished charge lets Merkel go and loses;
                    // clearing _merkelNeedWait keeps playAnimationsWaitingExit from starting a
                    // second exit.
                    _merkelNeedWait = false;
                    StartCoroutine(playAnimationsExit());
                }

            }

        }

        private IEnumerator playAnimationsStandUp()
        {
            _helpman.SetTrigger("ShowMessage");
            yield return new WaitForSeconds(_messageTime);
            _merkel.SetTrigger("StandUp");
            // A second tap at any time before this check, even during the message, sets
            // _merkelStop; the check runs _stopTime after StandUp.
            StartCoroutine(playAnimationsStop());

        }

        private IEnumerator playAnimationsStop()
        {
            yield return new WaitForSeconds(_stopTime);
            if (_merkelStop)
            {
                _merkelStopped = true;
                _merkel.SetBool("Stop", true);
                PlaySoundMQuestion();
                StartCoroutine(playAnimationsWaiting());
            }
            else
            {
                StartCoroutine(playAnimationsExit());
            }
        }

        private IEnumerator playAnimationsWaiting()
        {
            _merkelNeedWait = true;
            yield return new WaitForSeconds(_waitingTime);
            // The waiting-exit countdown starts at the same moment charging unlocks.
            _helpmanCanCharge = true;
            StartCoroutine(playAnimationsWaitingExit());
        }

        private IEnumerator playAnimationsWaitingExit()
        {
            yield return new WaitForSeconds(_waitingExitTime);
            if (_merkelNeedWait)
            {
                StartCoroutine(playAnimationsExit());
            }
        }

        private IEnumerator playAnimationsExit()
        {
            // Cleared first, so no tap or finished charge can start finish or a second exit while
            // the loss plays.
            _screenEnabled = false;
            _helpmanCanCharge = false;
            _merkel.SetTrigger("GoOut");
            yield return new WaitForSeconds(_exitTime);
            _helpman.SetTrigger("OpenTheDoor");
            yield return new WaitForSeconds(_exitTime);
            Debug.Log("fail");
            FindObjectOfType<GameUIController>().OnGameLose();

        }
        private IEnumerator finish()
        {
            _screenEnabled = false;
            // Cleared so the pending waiting-exit check cannot start the loss while the win plays.
            _merkelNeedWait = false;
            _merkel.SetTrigger("Win");
            yield return new WaitForSeconds(_finishInterval);
            _helpman.SetTrigger("Attack");
            yield return new WaitForSeconds(_winTime);
            Debug.Log("win");
            var ls = ServiceManager.GetInstance().GetService<ConfigurationService>().LevelStatusesCtl;
            // E.g. _currentLevel 4 and _nextLevel 5 touch indices 3 and 4, and the next level is
            // opened only while still Closed.
            ls[_currentLevel - 1] = LevelStatus.Complited;
            if (ls[_nextLevel - 1] == LevelStatus.Closed)
            {
                ls[_nextLevel - 1] = LevelStatus.Opened;
            }
            ServiceManager.GetInstance().GetService<ConfigurationService>().LevelStatusesCtl = ls;
            FindObjectOfType<GameUIController>().OnGameWin("L_05");
        }

        /// <summary>
        /// Public sound hooks that Level4SoundEvent and Level4SoundEventHelpman can target; each
        /// needs the AudioService set in Start.
        /// </summary>
        public void PlaySoundMQuestion()
        {
            _audioService.PlaySound(true, _acMQuestion.name, false, _acMQuestion);
        }

        public void PlaySoundMOpenDoor()
        {
            _audioService.PlaySound(true,_acMOpenDoor.name, false,_acMOpenDoor);
            // The closing sound follows after _doorInterval on its own coroutine, so the caller
            // does not wait for it.
            StartCoroutine(playSoundMCloseDoor());
        }

        IEnumerator playSoundMCloseDoor()
        {
            yield return new WaitForSeconds(_doorInterval);
            _audioService.PlaySound(true, _acMCloseDoor.name, false,_acMCloseDoor);
        }

        public void PlaySoundMStep()
        {
            _audioService.PlaySound(true, _acMStep.name, false,_acMStep);
        }

        public void PlaySoundHCharge()
        {
            _audioService.PlaySound(true, _acHCharge.name, false,_acHCharge);
        }

        public void PlaySoundHAttach()
        {
            _audioService.PlaySound(true, _acHAttach.name, false, _acHAttach);
        }

        public void PlaySoundHLaugh()
        {
            _audioService.PlaySound(true, _acHLaugh.name, false,_acHLaugh);
        }
    }
}
