/*
 * Presents one round of the licking game: gestures ride a conveyor, a goal marker slides with the
 * target angle, and a score label updates. Create builds object pools once, resets state and plays
 * the intro scaling. Gestures enter through Add and leave oldest-first through Good, Bad or
 * Remove. Good and Bad spawn an effect at the oldest gesture before removing it. Refresh scrolls
 * the conveyor, and the injected Settings supply the curves and sound lists.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Lickster.Effects;
using UnityEngine;
using Zenject;

namespace Lickster
{
    public sealed class PlayModeView : MonoBehaviour
    {
        [Inject] private Settings _settings;
        [Inject] private Common.AudioPlayer _audio;

        /// <summary>
        /// The message pulses on every good lick; background and fruit also play the intro scale in
        /// Begin.
        /// </summary>
        [SerializeField] private UISprite _message;
        [SerializeField] private UI2DSprite _background;
        [SerializeField] private UI2DSprite _fruit;

        [Header("Ui")]
        [SerializeField] private UILabel _score;
        [SerializeField] private Transform _conveyor;
        [SerializeField] private Transform _goal;
        [SerializeField] private GameObject _scoreBonus;

        [Header("Prefabs")]
        [SerializeField] private GameObject _gesturePrefab;
        [SerializeField] private GameObject _gestureEffect;
        [SerializeField] private GameObject _scoreEffect;

        private ObjectPool<UISprite> _gestures;
        private ObjectPool<GestureView> _gestureEffects;
        private ObjectPool<ScorePlusEffect> _scoreEffects;

        /// <summary>
        /// Starts out of range so the first SetScore always writes the label.
        /// </summary>
        private int _scoreLast = -1000;
        /// <summary>
        /// Multiplies the goal angle into an x offset; Create sets it to 200.
        /// </summary>
        private float _goalWidth = -1f;

        /// <summary>
        /// Queue of active gestures, oldest first; index 0 is the next one to score or remove.
        /// </summary>
        private readonly List<Transform> _available = new List<Transform>();

        [Serializable]
        public class Settings
        {
            [Header("Animation")]
            [SerializeField] public AnimationCurve EaseBegin;
            [SerializeField] public AnimationCurve Ease;

            [Header("Audio")]
            [SerializeField] public AudioClip[] LickingSounds;
            [SerializeField] public AudioClip[] Oh;
            [SerializeField] public AudioClip[] OhYeah;
        }

        public void Create()
        {
            if (_gestures == null)
            {
                // The pools are built only on the first Create, and later rounds reuse them after
                // deactivating them.
                _gestures = new ObjectPool<UISprite>(16, _conveyor.gameObject, _gesturePrefab);
                _gestureEffects = new ObjectPool<GestureView>(3, _conveyor.gameObject, _gestureEffect);
                _scoreEffects = new ObjectPool<ScorePlusEffect>(3, _scoreBonus, _scoreEffect);
            }

            _gestures.Deactivate();
            _gestureEffects.Deactivate();
            _scoreEffects.Deactivate();

            _available.Clear();

            // Resetting the conveyor puts new gestures back at their spawn offsets for the new
            // round.
            _conveyor.transform.localPosition = new Vector3();
            _scoreLast = -1000;
            _goalWidth = 200f;

            SetScore(0);
            Begin();
        }

        public float GetHeight()
        {
            // Usable height of the first UI root minus an 80-unit margin.
            return UIRoot.list[0].activeHeight - 80f;
        }

        public void AddScore(int value)
        {
            var sign = _scoreEffects.Get();
            sign.Show(value);
        }

        public void SetScore(int score)
        {
            // Skips the string rebuild when the score has not changed.
            if (score != _scoreLast)
            {
                _score.text = score.ToString();
            }

            _scoreLast = score;
        }

        public void Add(float position, float angle)
        {
            var item = _gestures.Get();
            item.gameObject.SetActive(true);

            item.transform.eulerAngles = new Vector3(0f, 0f, angle);
            // Negative y places gestures further along the conveyor; with Refresh(offset) a
            // gesture appears at offset - position in the conveyor's parent.
            item.transform.localPosition = new Vector3(0f, -position, 0f);

            _available.Add(item.transform);
        }

        public void Remove()
        {
            // Throws if no gesture is queued, so callers must pair each Remove with an earlier
            // Add.
            var item = _available[0];
            item.gameObject.SetActive(false);

            _available.RemoveAt(0);
        }

        public void Good()
        {
            // Random.Range with ints excludes the upper bound, so any clip can play; each clip
            // array must be non-empty.
            _audio.Play(_settings.LickingSounds[UnityEngine.Random.Range(0, _settings.LickingSounds.Length)]);
            SetMessage();

            // The effect and its angle read _available[0], so they must be taken before Remove
            // drops that gesture.
            GetEffect().Good(GetAngle());
            Remove();
        }

        public void Bad()
        {
            GetEffect().Bad(GetAngle());
            Remove();
        }

        private void Begin()
        {
            _background.transform.localScale = new Vector3(1f, 1f, 1f);
            // Intro growth: the background goes from 1 to 1.2 over 3 s and the fruit from 0.5 to
            // 0.9 over 4 s.
            _background.transform.DOScale(1.2f, 3f).SetEase(_settings.EaseBegin);

            _fruit.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            _fruit.transform.DOScale(0.9f, 4f).SetEase(_settings.EaseBegin);
        }

        private void SetMessage()
        {
            // Killing the running tweens restarts each pulse from scale 1 instead of stacking
            // tweens on rapid hits.
            _message.transform.DOKill();
            _message.transform.localScale = new Vector3(1f, 1f, 1f);
            _message.transform.DOScale(1.4f, 0.75f).SetEase(_settings.Ease);

            _background.transform.DOKill();
            _background.transform.localScale = new Vector3(1f, 1f, 1f);
            _background.transform.DOScale(1.1f, 0.9f).SetEase(_settings.Ease);

            _fruit.transform.DOKill();
            _fruit.transform.localScale = new Vector3(1f, 1f, 1f);
            _fruit.transform.DOScale(0.9f, 1f).SetEase(_settings.Ease);
        }

        public void SetGoal(float angle)
        {
            _goal.DOKill();
            // Example: angle 0.25 with width 200 slides the goal to x -50 over 0.25 s; DOKill lets
            // a newer angle replace a running move.
            _goal.DOLocalMoveX(-angle * _goalWidth, 0.25f);
        }

        public void Yeah()
        {
            _audio.Play(_settings.OhYeah[UnityEngine.Random.Range(0, _settings.OhYeah.Length)]);
        }

        public void Oh()
        {
            _audio.Play(_settings.Oh[UnityEngine.Random.Range(0, _settings.Oh.Length)]);
        }

        private GestureView GetEffect()
        {
            var instance = _gestureEffects.Get();
            // Effects share the conveyor as parent, so copying the local position puts the effect
            // on the gesture.
            instance.transform.localPosition = _available[0].transform.localPosition;
            return instance;
        }

        private float GetAngle()
        {
            // The z rotation set by Add, in degrees as read back by Unity.
            return _available[0].localEulerAngles.z;
        }

        public void Refresh(float offset)
        {
            // Only y changes, so gestures scroll vertically.
            _conveyor.localPosition = new Vector3(0f, offset, 0f);
        }
    }
}
