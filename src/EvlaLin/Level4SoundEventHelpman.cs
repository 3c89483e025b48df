/*
 * Forwards four parameterless calls to UnityEvents set in the inspector. It carries the
 * door-opening event alongside the charge, attach and laugh events, so all four are raised from
 * the object holding this component.
 */
using UnityEngine;
using UnityEngine.Events;

namespace EvlaLin
{
    public class Level4SoundEventHelpman : MonoBehaviour
    {
        [SerializeField] private UnityEvent _soundHCharge;
        [SerializeField] private UnityEvent _soundHAttach;
        [SerializeField] private UnityEvent _soundHLaugh;
        [SerializeField] private UnityEvent _soundMOpenDoor;

        public void PlaySoundHCharge()
        {
            _soundHCharge.Invoke();
        }

        public void PlaySoundHAttach()
        {
            _soundHAttach.Invoke();
        }

        public void PlaySoundHLaugh()
        {
            _soundHLaugh.Invoke();
        }

        public void PlaySoundMOpenDoor()
        {
            _soundMOpenDoor.Invoke();
        }
    }
}
