/*
 * Forwards each of five sound calls to its own inspector-assigned UnityEvent. Which sound plays,
 * or what else happens, is decided entirely by the scene's wiring rather than by this class.
 */
using UnityEngine;
using UnityEngine.Events;

namespace EvlaLin
{
    public class Level7SoundEvent : MonoBehaviour
    {
        [SerializeField] UnityEvent _step;
        [SerializeField] UnityEvent _hail;
        [SerializeField] UnityEvent _poster;
        [SerializeField] UnityEvent _openDoor;
        [SerializeField] UnityEvent _beetTheDoor;

        public void SoundStep()
        {
            _step.Invoke();
        }

        public void SoundHail()
        {
            _hail.Invoke();
        }

        public void SoundPoster()
        {
            _poster.Invoke();
        }

        public void SoundOpenDoor()
        {
            _openDoor.Invoke();
        }

        public void SoundBeetTheDoor()
        {
            _beetTheDoor.Invoke();
        }
    }
}
