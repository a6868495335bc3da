/*
 * Shared button kinds, a dragging callback that receives a position, and a double value identified
 * by a Guid.
 */
using System;
using UnityEngine;

namespace Cola
{
    public enum ButtonType
    {
        Click,
        Toggle,
        Push
    }

    public interface IOnDragging
    {
        void OnDragging(Vector2 position);
    }

    public interface IValue
    {
        Guid Guid { get; }
        double Value { get; set; }
    }
}
