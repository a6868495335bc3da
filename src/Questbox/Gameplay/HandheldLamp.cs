/*
 * Simulates a torch beam moving in a dark room. Each frame it computes a centre from an ellipse or
 * a closed path of transforms, places the light there, and resizes four dark blocks to cover
 * everything outside a roughly 5 by 5 window around it. Trigger freezes the motion and starts a
 * one-time darkness fade that then hands over to AnimateScreamer.
 */
using DG.Tweening;
using Helpers;
using JetBrains.Annotations;
using UnityEngine;
using Zenject;

namespace Questbox.Gameplay
{
    public partial class HandheldLamp : MonoBehaviour
    {
        [SerializeField] private AudioSource _source;
        [SerializeField] private AudioClip _audioClip;
        
        private enum Patterns
        {
            CosSin, Path
        }
        
        [SerializeField] private Patterns _pattern;

        /// <summary>
        /// Scales elapsed time into the distance fed to the pattern; 0 stops the motion.
        /// </summary>
        [SerializeField, Range(0, 2)] private float _speedMultiplier = 1f;
        [SerializeField] private SpriteRenderer _darkness;
        [SerializeField] private SpriteRenderer _screamer;
        [SerializeField] private AnimationCurve _darknessAnimation;
        [SerializeField] private AnimationCurve _screamerAnimation;
        [SerializeField] private Transform _light;
        [SerializeField] private float _width = 10.8f;
        [SerializeField] private float _height = 19.2f;
        [SerializeField] private float _size = 5.05f;

        [SerializeField] private Transform _top;
        [SerializeField] private Transform _bottom;
        [SerializeField] private Transform _left;
        [SerializeField] private Transform _right;
        [SerializeField] private Transform[] _path;

        /// <summary>
        /// Keeps the darkness animation to one play even if Trigger is toggled again.
        /// </summary>
        private bool _screamed = false;
        
        private bool _trigger = false;
        
        private void AnimateDarkness()
        {
            GameObjectHelpers.Activate(_darkness.gameObject);
            _darkness.color = new Color(0f,0f,0f,0f);
            // Goes from transparent to black over one second along the curve, and then calls
            // AnimateScreamer.
            _darkness.DOColor(Color.black, 1f)
                .SetEase(_darknessAnimation)
                .OnComplete(AnimateScreamer);
        }

        /// <summary>
        /// An ellipse with x radius 2.5 and y radius 5, one loop per 2π of distance: 0 gives (2.5,
        /// 0), π/2 gives (0, 5).
        /// </summary>
        public Vector2 GetCosSinCoordinate(float distance)
        {
            var x = Mathf.Cos(distance) * 2.5f;
            var y = Mathf.Sin(distance) * 5f;
            return new Vector2(x,y);
        }

        public Vector2 GetPathCoordinate(float distance)
        {
            // Distance becomes a fraction of one lap, so the light loops the path each time
            // distance grows by 1.
            distance = distance % 1f;
            
            Transform firstPoint = _path[0];
            float length = 0f;
            
            // Running to Length inclusive and wrapping the index adds the closing edge from the
            // last point back to the first, so the path is a closed loop.
            for (int i = 1; i < _path.Length+1; i++)
            {
                Transform secondPoint = _path[i % _path.Length];

                length += Vector2.Distance(firstPoint.position, secondPoint.position);

                firstPoint = secondPoint;
            }

            firstPoint = _path[0];
            
            // Example: four points forming a unit square give length 4; distance 0.3 targets 1.2,
            // which falls 0.2 along the second edge.
            float lenthCurrent = length * distance;
            
            length = 0f;
            
            for (int i = 1; i < _path.Length+1; i++)
            {
                Transform secondPoint = _path[i % _path.Length];

                length += Vector2.Distance(firstPoint.position, secondPoint.position);

                if(length > lenthCurrent)
                {
                    Vector3 direction = secondPoint.position - firstPoint.position;
                    // Cumulative length at the start of this edge, so distanceDiff is the offset
                    // along it.
                    float edgeStart = length - direction.magnitude;
                    float distanceDiff = lenthCurrent - edgeStart;

                    // The Vector3 result is narrowed to Vector2, dropping z.
                    return firstPoint.position + direction.normalized * distanceDiff;
                }

                firstPoint = secondPoint;
            }

            // Reached only if no cumulative length exceeds the target, as with a zero-length path
            // where every point coincides.
            return default(Vector2);
            
        }

        public void Trigger()
        {
            // Toggles, so a second call resumes motion from the same _time, but the darkness does
            // not replay.
            _trigger = !_trigger;
        }

        public void DeactivateAll()
        {
            GameObjectHelpers.Deactivate(_top.gameObject);
            GameObjectHelpers.Deactivate(_bottom.gameObject);
            GameObjectHelpers.Deactivate(_left.gameObject);
            GameObjectHelpers.Deactivate(_right.gameObject);
            GameObjectHelpers.Deactivate(_light.gameObject);
        }
        
        private float _time = 0;
        private void Update()
        {
            if (_trigger)
            {
                // While triggered, _time is not advanced, so the light stays where it stopped.
                if (_screamed) return;

                _screamed = true;
                AnimateDarkness();
                return;
            }

            _time += Time.deltaTime;

            var distance = _time * _speedMultiplier;

            Vector2 coordinates = default(Vector2);
            switch (_pattern)
            {
                case Patterns.CosSin:
                    coordinates = GetCosSinCoordinate(distance);
                    break;
                case Patterns.Path:
                    coordinates    = GetPathCoordinate(distance);
                    break;
                default:
                    coordinates = new Vector2();
                    break;
            }
           
            
            // Top block runs from 2.5 above the light centre to the top edge at _height/2.
            // Example: centre y 0 and height 19.2 give h 7.1 at y 6.05.
            var h = _height / 2f - 2.5f - coordinates.y;
            _top.transform.localScale = new Vector3(_width, h);
            _top.transform.localPosition = new Vector3(0, h * 0.5f + coordinates.y + 2.5f);

            // The remaining height minus the 5-unit window, so the bottom block spans from
            // -_height/2 up to 2.5 below the centre.
            h = _height - 5f - h;
            _bottom.transform.localScale = new Vector3(_width, h);
            _bottom.transform.localPosition = new Vector3(0, -h * 0.5f + coordinates.y - 2.5f);
            
            // This block sits on the positive-x side, from 2.5 right of the centre to _width/2;
            // its height 5.25 covers the light's band with a small overlap.
            var w = _width / 2f - 2.5f - coordinates.x;
            _left.transform.localScale = new Vector3(w, 5.25f);
            _left.transform.localPosition = new Vector3(w * 0.5f + coordinates.x + 2.5f, coordinates.y);

            // Mirrors the previous block on the negative-x side, reaching -_width/2.
            w = _width - 5f - w;
            _right.transform.localScale = new Vector3(w, 5.25f);
            _right.transform.localPosition = new Vector3(-w * 0.5f + coordinates.x - 2.5f, coordinates.y);
            
            _light.transform.localPosition = new Vector3(coordinates.x, coordinates.y);
        }
    }
}
