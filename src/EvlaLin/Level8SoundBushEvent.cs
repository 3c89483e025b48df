/*
 * Passes three sound calls on to inspector-wired UnityEvents, named to match Level8Controller's
 * SoundTakeSign, SoundAppearSign and SoundBushSmile methods.
 */
using UnityEngine;
using UnityEngine.Events;

namespace EvlaLin
{
    public class Level8SoundBushEvent : MonoBehaviour
    {
        [SerializeField] UnityEvent _takeSign;
        [SerializeField] UnityEvent _appearSign;
        [SerializeField] UnityEvent _bushSmile;

        public void SoundTakeSign()
        {
            _takeSign.Invoke();
        }

        public void SoundAppearSign()
        {
            _appearSign.Invoke();
        }
        public void SoundBushSmile()
        {
            _bushSmile.Invoke();
        }
    }
}
