/*
 * Runs a level decided by the order of gestures: swiping the mp3 player puts Medv to sleep, and
 * swiping the light afterwards lets the team react and wins. Swiping the light while Medv is
 * awake, or tapping the light before it is broken, loses. _lightEnabled gates the swipes and stays
 * closed during the sleep animation, while _lightBroken allows only one light action. Clips are
 * taken from _audioClips by fixed index, so the array needs at least six entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using calvolor.services;

namespace EvlaLin
{
    public class Level5Controller : MonoBehaviour
    {
        [SerializeField] private int _currentLevel;
        [SerializeField] private int _nextLevel;

        [SerializeField] private Animator _medv;
        [SerializeField] private Animator[] _team;
        [SerializeField] private GameObject _mp3Player;

        [SerializeField] private float _sleepingTime;
        [SerializeField] private float _reactionTime;
        [SerializeField] private float _loseLightBrakeTime;
        [SerializeField] private float _loseLightMedvTime;
        [SerializeField] private float _winTime;

        /// <summary>
        /// Indices used: 0 get-up, 1 sleep, 2 mp3 player, 3 light break, 4 win, and 5, which Start
        /// plays and which every ending and OnDestroy pass again.
        /// </summary>
        [SerializeField] private AudioClip[] _audioClips;

        private AudioService _audioService;

        private bool _lightEnabled = true;

        private bool _lightBroken;
        private bool _medvIsSleeping;
        private bool _gameOver;

        void Start()
        {
            _audioService = calvolor.services.ServiceManager.GetInstance().GetService<calvolor.services.AudioService>();
            _audioService.PlaySound(true, _audioClips[5].name, true, _audioClips[5]);

        }

        private void OnDestroy()
        {
            _audioService.PlaySound(false, _audioClips[1].name, false, _audioClips[1]);
            _audioService.PlaySound(false, _audioClips[5].name, false, _audioClips[5]);
        }

        public void LightIsTapped()
        {
            Debug.Log("LightIsTapped()");
            // A tap ignores _lightEnabled, so it still breaks the light while Medv is falling
            // asleep.
            if (!_lightBroken)
            {
                _lightEnabled = false;
                _lightBroken = true;
                _medv.SetTrigger("LightBreak");
                StartCoroutine(lightBreaking());
            }
        }

        public void LightIsSwiped()
        {
            Debug.Log("LightIsSwiped()");
            if (_lightEnabled && !_lightBroken)
            {
                _lightEnabled = false;
                _lightBroken = true;
                _medv.SetTrigger("LightTurn");
                // _medvIsSleeping is set only when sleeping finishes, so this choice depends on
                // whether the mp3 player was swiped first.
                if (_medvIsSleeping)
                {
                    StartCoroutine(teamReaction());
                }
                else
                {
                    StartCoroutine(medvSpeech());
                }
            }

        }

        public void Mp3PlayerIsSwiped()
        {
            Debug.Log("Mp3PlayerIsSwiped()");
            // Both light handlers clear _lightEnabled, so this swipe is also refused after any
            // light action.
            if (_lightEnabled)
            {
                _lightEnabled = false;
                _mp3Player.SetActive(false);
                _medv.SetTrigger("MedvSleep");
                soundMp3Player();
                StartCoroutine(sleeping());
            }

        }

        IEnumerator lightBreaking()
        {
            yield return new WaitForSeconds(_loseLightBrakeTime);
            _audioService.PlaySound(false, _audioClips[1].name, false, _audioClips[1]);
            _audioService.PlaySound(false, _audioClips[5].name, true, _audioClips[5]);
            FindObjectOfType<GameUIController>().OnGameLose();

        }

        IEnumerator sleeping()
        {
            yield return new WaitForSeconds(_sleepingTime);
            Debug.Log("Medv is sleepeng");
            _medvIsSleeping = true;
            // Opening _lightEnabled again here is what makes the winning light swipe possible.
            _lightEnabled = true;

        }

        IEnumerator medvSpeech()
        {
            yield return new WaitForSeconds(_loseLightMedvTime);
            _audioService.PlaySound(false, _audioClips[5].name, true, _audioClips[5]);
            FindObjectOfType<GameUIController>().OnGameLose();

        }

        IEnumerator teamReaction()
        {
            yield return new WaitForSeconds(_reactionTime);
            Debug.Log("teamReaction");
            // Every animator in _team gets the same trigger in one pass.
            foreach (Animator anim in _team)
            {
                anim.SetTrigger("Execute");
            }
            yield return new WaitForSeconds(_winTime);
            _audioService.PlaySound(false, _audioClips[1].name, false, _audioClips[1]);
            _audioService.PlaySound(false, _audioClips[5].name, true, _audioClips[5]);

            // E.g. _currentLevel 5 and _nextLevel 6 update indices 4 and 5; the next level is
            // opened only while still Closed.
            var ls = ServiceManager.GetInstance().GetService<ConfigurationService>().LevelStatusesCtl;
            ls[_currentLevel - 1] = LevelStatus.Complited;
            if (ls[_nextLevel - 1] == LevelStatus.Closed)
            {
                ls[_nextLevel - 1] = LevelStatus.Opened;
            }
            ServiceManager.GetInstance().GetService<ConfigurationService>().LevelStatusesCtl = ls;
            FindObjectOfType<GameUIController>().OnGameWin("L_06");

        }

        /// <summary>
        /// Public sound hooks named to match Level5SoundEvent's methods; soundMp3Player is private
        /// and only called from Mp3PlayerIsSwiped.
        /// </summary>
        public void SoundLightBreak()
        {
            _audioService.PlaySound(true, _audioClips[3].name, false, _audioClips[3]);
        }

        private void soundMp3Player()
        {
            _audioService.PlaySound(true, _audioClips[2].name, false, _audioClips[2]);
        }

        public void SoundMdvSleep()
        {
            _audioService.PlaySound(true, _audioClips[1].name, false, _audioClips[1]);
        }

        public void SoundMdvGetUp()
        {
            _audioService.PlaySound(true, _audioClips[0].name, false, _audioClips[0]);
        }

        public void SoundWin()
        {
            _audioService.PlaySound(true, _audioClips[4].name, false, _audioClips[4]);
        }
    }

}
