/*
 * Counts IncrementCounter calls and invokes the event once the target is reached; because the
 * count keeps rising and the test is at-least, each later call invokes it again.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Widgets
{
    public class EventCounter : MonoBehaviour
    {
        [SerializeField] private int _targetEventCount;
        [SerializeField] private UnityEvent _event;

        private int _currentCount;
        private bool _resultCondition;

        public void IncrementCounter()
        {
            _currentCount++;

            if (_currentCount >= _targetEventCount)
            {
                _event.Invoke();
            }
        }
    }
}
