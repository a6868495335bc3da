/*
 * Turns left-button mouse or single-finger input into press, drag, release and click callbacks for
 * one region. Hit decides whether the pointer is on the region. With a collider, the topmost UI
 * raycast result must be named "Touch" and the main camera's physics ray must hit that collider;
 * without one, the flag set by pointer-down events decides. Once the pointer moves farther than
 * _dragDistance from the press, the gesture is a drag and can no longer end as a click. SendDelta
 * chooses between screen deltas and points local to this RectTransform for press and drag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Ui
{
    [ExecuteInEditMode]
    public class TouchArea : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        /// <summary>
        /// Measured in screen pixels with SendDelta on and in local units otherwise; at 12, a
        /// pointer 13 away from the press starts a drag.
        /// </summary>
        [SerializeField] private float _dragDistance = 12f;

        public Action<Vector2> OnPress;
        public Action<Vector2> OnDrag;
        public Action<Vector2> OnRelease;
        public Action<Vector2> OnClick;

        public bool SendDelta = true;

        private bool _drag;
        private bool _hits;
        private bool _mouseDown;

        private float _distance;

        /// <summary>
        /// Holds the world hit point from Hit or the screen position from OnPointerDown; OnRelease
        /// and OnClick always receive it.
        /// </summary>
        private Vector3 _touch;
        private Vector3 _previous;

        [SerializeField] private Collider _region;
        private EventSystem _eventSystem;
        private RectTransform _rectTransform;

        private bool _doubleTouch;

        void Start()
        {
            if (_region == null)
            {
                _region = GetComponent<Collider>();
            }
            _rectTransform = GetComponent<RectTransform>();
            _eventSystem = EventSystem.current;
        }

        public void SetCollider(Collider collider)
        {
            _region = collider;
        }

        bool Hit()
        {
            if (_region != null)
            {
                PointerEventData pointerEventData = new PointerEventData(_eventSystem);
                pointerEventData.position = Input.mousePosition;

                List<RaycastResult> results = new List<RaycastResult>();
                _eventSystem.RaycastAll(pointerEventData, results);

                // Only the topmost UI result is checked, so any other UI element above the Touch
                // object blocks the hit.
                if (results.Count > 0)
                {
                    if (results[0].gameObject.name.Equals("Touch"))
                    {
                        RaycastHit hit;
                        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

                        if (Physics.Raycast(ray, out hit))
                        {
                            // The nearest physics hit must be the region itself, so a collider in
                            // front of it blocks the press.
                            if (hit.transform.gameObject == _region.gameObject)
                            {
                                _touch = hit.point;
                                return true;
                            }
                            return false;

                        }
                    }

                }
            }
            else
            {
                return _mouseDown;
            }

            return false;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            _mouseDown = false;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            _mouseDown = true;
            _touch = eventData.position;
        }

        void Update()
        {
            var hit = false;
            var localPoint = new Vector2();

            if (Input.GetMouseButtonDown(0) || Input.GetMouseButton(0) || Input.GetMouseButtonUp(0))
            {
                hit = Hit();

                if (!SendDelta)
                {
                    RectTransformUtility.ScreenPointToLocalPointInRectangle(_rectTransform, Input.mousePosition, Camera.main, out localPoint);
                }
            }
            else
            {
                _mouseDown = false;
            }

            // After a frame with two or more touches, everything pauses until all fingers lift, so
            // a pinch yields no drag or click.
            if (_doubleTouch && Input.touchCount != 0)
            {
                return;
            }

            _doubleTouch = Input.touchCount > 1;
            // A hit in any frame since the last release keeps _hits set; a second finger clears
            // it.
            _hits = (_hits || hit) && Input.touchCount < 2;

            if (Input.GetMouseButtonDown(0) && hit)
            {
                _previous = SendDelta ? Input.mousePosition : (Vector3)localPoint;
                _drag = false;
                _distance = 0f;

                if (OnPress != null)
                {
                    if (SendDelta)
                    {
                        OnPress(_touch);
                    }
                    else
                    {
                        OnPress(localPoint);
                    }
                }
            }

            if (Input.GetMouseButton(0) && hit)
            {
                if (SendDelta)
                {
                    // The distance is the largest seen since _previous was set, so moving out 15
                    // pixels and back still counts 15.
                    _distance = Mathf.Max(Vector2.Distance(_previous, Input.mousePosition), _distance);
                }
                else
                {
                    _distance = Mathf.Max(Vector2.Distance(_previous, localPoint), _distance);
                }

                if (_distance > _dragDistance)
                {
                    _drag = Input.touchCount < 2;
                    _hits = false;
                }

                if (_drag && Input.touchCount < 2 && OnDrag != null)
                {
                    if (SendDelta)
                    {
                        // Each delta is the movement since the last report: moving from (100,100)
                        // to (110,95) sends (10,-5), and _previous then moves on.
                        OnDrag(Input.mousePosition - _previous);
                    }
                    else
                    {
                        OnDrag(localPoint);
                    }

                    if (SendDelta)
                    {
                        _previous = Input.mousePosition;
                    }
                    else
                    {
                        _previous = localPoint;
                    }
                }
            }

            if (Input.GetMouseButtonUp(0))
            {
                // OnRelease fires on a release even when the pointer is no longer over the region.
                if (OnRelease != null)
                {
                    OnRelease(_touch);
                }

                if (_hits && !_drag && OnClick != null)
                {
                    OnClick(_touch);
                }

                _hits = false;
                _mouseDown = false;
            }
        }
    }
}
