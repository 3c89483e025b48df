/*
 * Forwards three parameterless calls to UnityEvents set in the inspector; the method names match
 * Level3Controller's sound methods, so each event can be wired to its namesake there.
 */
using UnityEngine;
using UnityEngine.Events;

namespace EvlaLin
{
    public class Level3SoundEvent : MonoBehaviour
    {
        [SerializeField] private UnityEvent _soundTrumpSmile;
        [SerializeField] private UnityEvent _soundTrumpShift;
        [SerializeField] private UnityEvent _soundHilArgue;

        public void SoundTrumpSmile()
        {
            _soundTrumpSmile.Invoke();
        }

        public void SoundacTrumpShift()
        {
            _soundTrumpShift.Invoke();
        }

        public void SoundHilArgue()
        {
            _soundHilArgue.Invoke();
        }
    }
}
