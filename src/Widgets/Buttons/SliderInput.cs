/*
 * A draggable handle that fires its UnityEvent once when pulled far enough from where it started.
 * A left click accepted by the injected input helper that lands on this object's collider starts a
 * press and records the handle's offset from the cursor. While pressed and active, the handle
 * follows the mouse through the main camera, clamped to the _constrain box. On release,
 * CheckTrigger tests the distance from the starting local position.
 */
using Hundred;
using UnityEngine;
using UnityEngine.Events;
using Zenject;

namespace Widgets.Buttons
{
    [RequireComponent(typeof(BoxCollider2D))]
    public class SliderInput : MonoBehaviour
    {
        [SerializeField] private BoxCollider2D _constrain;
        [SerializeField] private float _radius = 1f;

        private Vector3 _anchorPosition;
        private Vector3 _previous;
        private Vector3 _position;
        private Vector3 _offset;

        private bool _pressed;

        private bool _active = true;
        private bool _triggered;

        /// <summary>
        /// A fraction of the box diagonal: a 4 by 3 box has a diagonal of 5, so 0.5 needs more than
        /// 2.5.
        /// </summary>
        [Range(0, 1), SerializeField] private float _triggerValue;
        [SerializeField] private UnityEvent _event;
        [Inject] private InputHelper _inputHelper;

        void Start()
        {
            _anchorPosition = transform.localPosition;
        }

        public void SetActive(bool state)
        {
            _active = state;
        }

        void SetPosition(Vector2 position)
        {
            var worldPoint = Camera.main.ScreenToWorldPoint(position) + _offset;
            worldPoint = ClampPositionCollider(worldPoint);
            transform.position = worldPoint;
        }

        void Update()
        {
            if (Input.GetMouseButtonDown(0))
            {
                bool hit = _inputHelper.Click(0) &&
                           GetComponent<Collider2D>().OverlapPoint(_inputHelper.CursorPosition());

                if (hit)
                {
                    // The offset keeps the grab point under the cursor instead of snapping the
                    // handle's centre to it.
                    _offset = transform.position - _inputHelper.CursorPosition();
                    _pressed = true;
                }
            }

            if (_pressed && _active)
            {
                SetPosition(Input.mousePosition);
            }

            if (Input.GetMouseButtonUp(0))
            {
                if (_pressed)
                {
                    CheckTrigger();
                    _pressed = false;
                }
            }
        }

        private void CheckTrigger()
        {
            var distance = Vector3.Distance(transform.localPosition, _anchorPosition);

            // _triggered is never cleared in this class, so the event fires at most once per
            // component.
            if (distance > _constrain.size.magnitude * _triggerValue && !_triggered)
            {
                _event.Invoke();
                _triggered = true;
                SetActive(false);
            }
        }

        private Vector3 ClampPositionCollider(Vector3 position)
        {
            // Limits x to half the box width either side of the box object's local position; with
            // x 0 and width 4, x stays between -2 and 2.
            position.x = Mathf.Clamp(position.x,
                _constrain.transform.localPosition.x - _constrain.size.x / 2,
                _constrain.transform.localPosition.x + _constrain.size.x / 2);

            position.y = Mathf.Clamp(position.y,
                _constrain.transform.localPosition.y - _constrain.size.y / 2,
                _constrain.transform.localPosition.y + _constrain.size.y / 2);
            return position;
        }
    }
}
