/*
 * Forwards the question and step sound calls to UnityEvents wired in the inspector.
 */
using UnityEngine;
using UnityEngine.Events;

namespace EvlaLin
{
    public class Level4SoundEvent : MonoBehaviour
    {
        [SerializeField] private UnityEvent _soundMQuestion;
        [SerializeField] private UnityEvent _soundMStep;

        public void PlaySoundMQuestion()
        {
            _soundMQuestion.Invoke();
        }

        public void PlayMStep()
        {
            _soundMStep.Invoke();
        }
    }

}
