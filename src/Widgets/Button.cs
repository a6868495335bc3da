/*
 * Base class for clickable widgets. Listen stores a single callback and hooks the object's click
 * to BeforeClick. BeforeClick plays the injected press sound when both the AudioSource and the
 * clip are present, then calls the subclass's Click. A subclass finishes by calling OnComplete,
 * which runs the callback if one is stored.
 */
using System;
using Acme.Utils;
using UnityEngine;
using Zenject;

namespace Widgets
{
    [RequireComponent(typeof(AudioSource))]
    public abstract class Button : MonoBehaviour
    {
        [Inject] protected Settings Parametres;

        private Action _callback;
        private AudioSource _audioSource;

        protected abstract void Click();

        private void Awake()
        {
            _audioSource = GetComponent<AudioSource>();
        }

        public void Listen(Action action)
        {
            // A later Listen replaces the earlier callback.
            _callback = action;
            UIEventListenerHelper.ListenClick(gameObject, BeforeClick);
        }

        public void Unlisten()
        {
            UIEventListenerHelper.UnlistenClick(gameObject);
        }

        private void BeforeClick()
        {
            if (_audioSource != null && Parametres.SoundOnPressed != null)
            {
                _audioSource.clip = Parametres.SoundOnPressed;
                _audioSource.Play();
            }

            Click();
        }

        protected virtual void OnComplete()
        {
            if (_callback != null)
            {
                _callback();
            }
        }

        [Serializable]
        public class Settings
        {
            public AudioClip SoundOnPressed;
        }
    }
}
