/*
 * Compass lock view: clicking a point hands that CompassPoint to the caller, which then moves the
 * ball with MoveBall. The move is a DOTween local tween whose completion calls the ready callback
 * from Listen, so Listen must run before any move. GetPointIndex turns a point into its array
 * position as a string.
 */
using System;
using Acme.Gui;
using Acme.Utils;
using DG.Tweening;
using UnityEngine;

namespace Questbox.Ui
{
    public class CompassLock : Prefab
    {
        [SerializeField] private GameObject _background;

        [SerializeField] private GameObject _ball;

        [SerializeField] private CompassPoint[] _points;

        [SerializeField] private CompassPoint _startPoint;
        
        private Action _onReady;
        public CompassPoint StartPoint => _startPoint;

        public void Listen(Action<CompassPoint> onPoint, Action onBack, Action onReady)
        {
            _onReady = onReady;
            _background.ListenClick(onBack);
            foreach (CompassPoint point in _points)
            {
                point.gameObject.ListenClick(onPoint, point);
            }
        }

        public override void Unlisten()
        {
            _background.UnlistenClick();
            foreach (CompassPoint point in _points)
            {
                point.gameObject.UnlistenClick();
            }
            // The ready callback is kept, so a move that finishes after Unlisten still readies
            // the controller.
        }

        public void MoveBall(Vector2 point, float duration)
        {
            _ball.transform.DOLocalMove(point, duration).OnComplete(SetReady);
        }

        public void SetReady()
        {
            _onReady.Invoke();
        }

        public string GetPointIndex(CompassPoint point)
        {
            for(int i = 0; i < _points.Length; i++)
            {
                if (_points[i] == point)
                {
                    return i.ToString();
                }
            }
            // Points not in _points, such as a _startPoint left out of the array, give an empty
            // string.
            return string.Empty;
        }

        public void ResetBall()
        {
            // Zero duration jumps the ball back to the start, but the tween's OnComplete still
            // runs, so the ready callback fires here too.
            MoveBall(_startPoint.transform.localPosition, 0);
        }
    }
}
