/*
 * Turns each public call into an invocation of one serialized UnityEvent, so whatever the
 * inspector wires to that event runs. The method names match Level13Controller's Sound methods one
 * for one.
 */
using UnityEngine;
using UnityEngine.Events;

namespace EvlaLin
{
    public class Level13SoundEvent : MonoBehaviour
    {
        /// <summary>
        /// A field left without listeners makes its method do nothing.
        /// </summary>
        [SerializeField] UnityEvent _push;
        [SerializeField] UnityEvent _bushShift;
        [SerializeField] UnityEvent _muntazarKnockDown;
        [SerializeField] UnityEvent _muntazarFall;
        [SerializeField] UnityEvent _goal;
        [SerializeField] UnityEvent _bushSpeech;
        [SerializeField] UnityEvent _muntazarSpeech;

        public void SoundPush()
        {
            _push.Invoke();
        }

        public void SoundBushShift()
        {
            _bushShift.Invoke();
        }

        public void SoundMuntazarKnockDown()
        {
            _muntazarKnockDown.Invoke();
        }

        public void SoundMuntazarFall()
        {
            _muntazarFall.Invoke();
        }

        public void SoundGoal()
        {
            _goal.Invoke();
        }

        public void SoundBushSpeech()
        {
            _bushSpeech.Invoke();
        }

        public void SoundMuntazarSpeech()
        {
            _muntazarSpeech.Invoke();
        }
    }
}
