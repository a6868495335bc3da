using System.Collections.Generic;
using Abandoned;
using UnityEngine;

namespace Cola
{
    /// <summary>
    /// The interactables of the scene and the current room; a tap makes the one under it act.
    /// </summary>
    public class InteractManager
    {
        private readonly List<IInteractable> _items = new List<IInteractable>();

        public void Add(IInteractable item)
        {
            if (!_items.Contains(item))
            {
                _items.Add(item);
            }
        }

        public void Remove(IInteractable item)
        {
            _items.Remove(item);
        }

        /// <summary>
        /// The first one registered under the point interacts, and no other. Returns whether one
        /// was hit.
        /// </summary>
        public bool Interact(Vector2 point)
        {
            foreach (IInteractable item in _items)
            {
                if (item.Overlap(point))
                {
                    // Interacting may load a room, which registers new items: leave the loop first.
                    item.Interact();
                    return true;
                }
            }

            return false;
        }
    }
}
