/*
 * Button that squeezes on click: it scales itself to 0.75 and its first child to 1.15, both over
 * the injected duration and curve. It runs the callback only when its own tween ends, and the
 * injected sound, if set, plays through the audio player.
 */
using System;
using DG.Tweening;
using UnityEngine;
using Zenject;

namespace Widgets
{
    public sealed class RoundButton : Button
    {
        [Inject] private Settings _settings;
        [Inject] private Common.AudioPlayer _audio;

        private Transform _it;
        private Transform _child;

        void OnEnable()
        {
            _it = transform;
            _child = _it.GetChild(0);
        }

        protected override void Click()
        {
            // Scales are reset to 1 first so each click animates from full size.
            _it.localScale = new Vector3(1f, 1f, 1f);
            _it.DOScale(0.75f, _settings.Duration).SetEase(_settings.Ease).OnComplete(OnComplete);
 
            _child.localScale = new Vector3(1f, 1f, 1f);
            _child.DOScale(1.15f, _settings.Duration).SetEase(_settings.Ease);
        
            if (_settings.Sound != null)
            {
                _audio.Play(_settings.Sound);
            }
        }

        [Serializable]
        public class Settings
        {
            public AudioClip Sound;
            public AudioSource Source;
            public AnimationCurve Ease = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
            public float Duration = 0.2f;
        }
    }
}
