/*
 * Contract for things that test a 2D point for overlap and can be interacted with.
 */
using UnityEngine;

namespace Abandoned
{
    public interface IInteractable
    {
        bool Overlap(Vector2 point);
        void Interact();
    }
}
