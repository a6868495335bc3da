/*
 * Contract for a text label installed onto a game object.
 */
using UnityEngine;

namespace Acme
{
    public interface ILabel
    {
        void Install(GameObject gameObject);
        string Text { get; set; }
    }
}
