/*
 * Forwards four parameterless calls to UnityEvents set in the inspector; LightBreak, MdvSleep,
 * MdvGetUp and Win line up with Level5Controller's Sound methods that end in the same names.
 */
using UnityEngine;
using UnityEngine.Events;

namespace EvlaLin
{
    public class Level5SoundEvent : MonoBehaviour
    {
        [SerializeField] private UnityEvent _lightBreak;
        [SerializeField] private UnityEvent _medvSleep;
        [SerializeField] private UnityEvent _medvGetUp;
        [SerializeField] private UnityEvent _win;

        public void LightBreak()
        {
            _lightBreak.Invoke();
        }

        public void MdvSleep()
        {
            _medvSleep.Invoke();
        }

        public void MdvGetUp()
        {
            _medvGetUp.Invoke();
        }

        public void Win()
        {
            _win.Invoke();
        }
    }
}
