/*
 * Shows a jump scare after a delay: counts _delay down in Update, then fades the sprite in while
 * playing the scream. Optionally fades it back out and fires an event. The sprite starts
 * transparent in Start, and _activated makes the sequence run once.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

namespace Questbox.Components
{
    [RequireComponent(typeof(SpriteRenderer), typeof(AudioSource))]
    public class Screamer : MonoBehaviour
    {
        [SerializeField] private float _delay;
        [SerializeField] private AudioClip _scream;
        
        [Header("Fade Settings")]
        [SerializeField] private bool _playBackwards;
        [SerializeField] private float _fadeIn;
        [SerializeField] private float _fadeOut;

        [SerializeField] private UnityEvent _event;
        
        private AudioSource _audioSource;
        private SpriteRenderer _sprite;
        
        private bool _activated;
    
        private void Start()
        {
            _audioSource = GetComponent<AudioSource>();
            _sprite = GetComponent<SpriteRenderer>();
            
            // Starts invisible so nothing shows during the delay.
            _sprite.color = new Color(0, 0, 0, 0);
        }

        private void Update () 
        {
            if (_delay > 0)
            {
                // Example: _delay 2 counts down across frames, so the scare starts about two
                // seconds after the first Update.
                _delay -= Time.deltaTime;
                return;
            }

            if (_activated) 
                return;
        
            StartCoroutine(ActivateScreamer());
            // Without this flag a new coroutine would start every frame after the delay ends.
            _activated = true;
        }

        private IEnumerator ActivateScreamer()
        {
            _sprite.DOColor(new Color(1, 1, 1, 1), _fadeIn);
            _audioSource.PlayOneShot(_scream);
            
            yield return new WaitForSeconds(_fadeIn);
            // Adds a half-second hold at full opacity. With _fadeIn 1 and _fadeOut 0.5 the
            // fade-out starts 1.5 s in and the event fires at 2 s.
            yield return new WaitForSeconds(0.5f);
            if (!_playBackwards)
                yield break;
            _sprite.DOColor(new Color(0, 0, 0, 0), _fadeOut);
            yield return new WaitForSeconds(_fadeOut);
            _event.Invoke();
        }
    }
}
