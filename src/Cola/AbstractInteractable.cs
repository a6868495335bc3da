using System;
using Abandoned;
using UnityEngine;
using Zenject;

namespace Cola
{
    /// <summary>
    /// A room object the player taps. It registers with the interact manager when injected (a
    /// room instantiated through the container, or the scene) and leaves it when destroyed; its
    /// Collider2D is the area a tap must hit.
    /// </summary>
    public abstract class AbstractInteractable : MonoBehaviour, IInteractable, IValue
    {
        private readonly Guid _guid = Guid.NewGuid();
        private InteractManager _manager;

        public Guid Guid
        {
            get { return _guid; }
        }

        public abstract double Value { get; set; }

        [Inject]
        public void Register(InteractManager manager)
        {
            _manager = manager;
            _manager.Add(this);
        }

        /// <summary>
        /// An inactive object is not hit.
        /// </summary>
        public bool Overlap(Vector2 point)
        {
            return gameObject.activeInHierarchy && GetComponent<Collider2D>().OverlapPoint(point);
        }

        public abstract void Interact();

        protected virtual void OnDestroy()
        {
            if (_manager != null)
            {
                _manager.Remove(this);
            }
        }
    }
}
