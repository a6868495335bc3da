/*
 * An interactable that invokes its event when used, unless it is locked.
 */
using Cola;
using UnityEngine;
using UnityEngine.Events;

namespace Questbox.Components
{
    [RequireComponent(typeof(BoxCollider2D))]
    public class QuestButton : AbstractInteractable
    {
        [SerializeField] private bool _locked;
        [SerializeField] private UnityEvent _event;
        
        public override void Interact()
        {
            if (!_locked)
            {
                _event.Invoke();
            }
                
        }

        /// <summary>
        /// Public, so other scene events can lock or unlock the button at runtime.
        /// </summary>
        public void SetLocked(bool state)
        {
            _locked = state;
        }

        /// <summary>
        /// Stored only; this class never reads it.
        /// </summary>
        public override double Value { get; set; }
    }
}
