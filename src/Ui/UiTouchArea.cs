/*
 * Reports left-button mouse or single-finger gestures on one region as press, drag, release and
 * click callbacks. A frame counts as a hit when the topmost UI raycast result is named "Touch" and
 * the main camera's physics ray lands on the region's collider, or, with no collider, while a
 * pointer-down event is active. Moving farther than _dragDistance from the press makes a drag,
 * which suppresses the click. _sendDelta, set in the inspector, selects screen deltas or
 * RectTransform-local points, and ResetDragging lets other code clear the drag and multi-touch
 * state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Ui
{
    public class UiTouchArea : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        /// <summary>
        /// Measured in screen pixels with _sendDelta on and in local rectangle units otherwise; at
        /// the default 12, moving 12 is still a click and 12.5 is a drag.
        /// </summary>
        [SerializeField] private float _dragDistance = 12f;
        [SerializeField] private bool _sendDelta = true;

        public Action<Vector2> OnPress;
        public Action<Vector2> OnDrag;
        public Action<Vector2> OnRelease;
        public Action<Vector2> OnClick;

        private bool _drag;
        private bool _hits;
        private bool _mouseDown;

        private float _distance;

        /// <summary>
        /// Set to the world hit point by Hit or to the screen position by OnPointerDown, and passed
        /// to OnRelease and OnClick.
        /// </summary>
        private Vector3 _touch;
        private Vector3 _previous;

        [SerializeField] private Collider _region;
        private EventSystem _eventSystem;
        private bool _doubleTouch;

        private RectTransform _rectTransform;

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

        /// <summary>
        /// _hits, _distance and _previous are kept, so a held gesture already past the threshold
        /// becomes a drag again on its next frame over the region.
        /// </summary>
        public void ResetDragging()
        {
            _drag = false;
            _mouseDown = false;
            _doubleTouch = false;
        }

        bool Hit()
        {
            if (_region != null)
            {
                PointerEventData pointerEventData = new PointerEventData(_eventSystem);
                pointerEventData.position = Input.mousePosition;

                List<RaycastResult> results = new List<RaycastResult>();
                _eventSystem.RaycastAll(pointerEventData, results);

                if (results.Count > 0)
                {
                    // Only the first UI raycast result counts, and its object must be named
                    // "Touch".
                    if (results[0].gameObject.name.Equals("Touch"))
                    {
                        RaycastHit hit;
                        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

                        if (Physics.Raycast(ray, out hit))
                        {
                            // The nearest physics hit must be the region itself; another collider
                            // in front means no hit.
                            if (hit.transform.gameObject == _region.gameObject)
                            {
                                _touch = hit.point;
                                return true;
                            }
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

                if (!_sendDelta)
                {
                    RectTransformUtility.ScreenPointToLocalPointInRectangle(_rectTransform, Input.mousePosition, Camera.main, out localPoint);
                }
            }
            else
            {
                _mouseDown = false;
            }

            // Once two or more touches are seen, frames are skipped until every touch ends, so a
            // pinch never ends in a drag or click.
            if (_doubleTouch && Input.touchCount != 0)
            {
                return;
            }

            _doubleTouch = Input.touchCount > 1;
            _hits = (_hits || hit) && Input.touchCount < 2;

            if (Input.GetMouseButtonDown(0) && hit)
            {
                _previous = _sendDelta ? Input.mousePosition : (Vector3)localPoint;
                _drag = false;
                _distance = 0f;

                if (OnPress != null)
                {
                    if (_sendDelta)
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
                if (_sendDelta)
                {
                    // Keeps the maximum distance from _previous: moving 15 pixels out and back
                    // still leaves 15, enough to start a drag.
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
                    if (_sendDelta)
                    {
                        // Sends the movement since the last report and then advances _previous;
                        // moving from (100,100) to (110,95) sends (10,-5).
                        OnDrag(Input.mousePosition - _previous);
                    }
                    else
                    {
                        OnDrag(localPoint);
                    }

                    if (_sendDelta)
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
                // Fires on any release not skipped by the multi-touch pause, whether or not the
                // pointer is over the region.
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
