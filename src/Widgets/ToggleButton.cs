/*
 * Two-state toggle. A click resets the scale, asks the function given to Listen for the new state,
 * and fades the first child's widget out when on and in when off, over 0.3 seconds. SetState shows
 * a state without a click.
 */
using System;
using Acme.Utils;
using DG.Tweening;
using UnityEngine;

namespace Widgets
{
    public class ToggleButton : MonoBehaviour
    {
        private Func<bool> _toggle;
        private bool _state;

        private UIWidget _child;
        private Transform _it;

        void OnEnable()
        {
            _it = transform;
            // OnEnable caches the first child's UIWidget, so the object needs a child that carries
            // one.
            _child = _it.GetChild(0).GetComponent<UIWidget>();
        }

        public void SetState(bool value)
        {
            _state = value;

            if (_state)
            {
                On();
            }
            else
            {
                Off();
            }
        }

        public void Listen(Func<bool> toggle)
        {
            _toggle = toggle;
            UIEventListenerHelper.ListenClick(gameObject, Click);
        }
        
        public void Unlisten()
        {
            UIEventListenerHelper.UnlistenClick(gameObject);
        }
        
        private void Click()
        {
            _it.localScale = new Vector3(1, 1, 1);
            SetState(_toggle());
        }

        private void On()
        {
            _child.DOAlpha(0, 0.3f);
        }

        private void Off()
        {
            _child.DOAlpha(1, 0.3f);
        }
    }
}
