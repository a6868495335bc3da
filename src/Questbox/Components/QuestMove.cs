/*
 * Moves this object to a target transform's position on Trigger and invokes an event once a 0–1
 * progress tween reaches its end.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

namespace Questbox.Components
{
    public class QuestMove : MonoBehaviour
    {
        [SerializeField] private Transform _targetPosition;

        [SerializeField] private float _duration;
        [SerializeField] private Ease _ease;
        
        [SerializeField] private UnityEvent _event;
        
        public void Trigger()
        {
            // A 0 to 1 float tween over _duration calls MoveToPosition with each progress value.
            DOVirtual.Float(0f, 1f, _duration, MoveToPosition);    
        }

        public void MoveToPosition(float progress)
        {
            // Every progress update issues a DOMove to the target with the same duration and ease.
            transform.DOMove(_targetPosition.position, _duration)
                .SetEase(_ease);
            // The event depends on the progress value, not on the move tween, and fires when
            // progress reaches 1.
            if (progress >= 1f)
            {
                _event.Invoke();
            }
            
        }
    }
}
