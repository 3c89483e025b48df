/*
 * Forwards five parameterless calls to UnityEvents set in the inspector. PutSpoon, Eating, Joice,
 * Attach1 and Attach2 match the Sound-prefixed methods of Level6Controller, so each event can be
 * wired to its namesake there.
 */
using UnityEngine;
using UnityEngine.Events;

namespace EvlaLin
{
    public class Level6SoundEvent : MonoBehaviour
    {
        [SerializeField] private UnityEvent _putSpoon;
        [SerializeField] private UnityEvent _eating;
        [SerializeField] private UnityEvent _joice;
        [SerializeField] private UnityEvent _attach1;
        [SerializeField] private UnityEvent _attach2;

        public void PutSpoon()
        {
            _putSpoon.Invoke();
        }

        public void Eating()
        {
            _eating.Invoke();
        }

        public void Joice()
        {
            _joice.Invoke();
        }

        public void Attach1()
        {
            _attach1.Invoke();
        }

        public void Attach2()
        {
            _attach2.Invoke();
        }
    }
}
