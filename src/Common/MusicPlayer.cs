using System;
using UnityEngine;
using Zenject;

namespace Common
{
    /// <summary>
    /// Plays the settings' music through the scene's AudioSource from the start.
    /// </summary>
    [RequireComponent(typeof(AudioSource))]
    public class MusicPlayer : MonoBehaviour
    {
        private AudioSource _source;
        private Settings _settings;

        public float Volume
        {
            get { return _source.volume; }
        }

        [Inject]
        public void Construct(Settings settings)
        {
            _settings = settings;
            _source = GetComponent<AudioSource>();
            _source.clip = settings.Music;
            _source.volume = settings.Volume;
        }

        private void Start()
        {
            if (Volume > 0)
            {
                _source.Play();
            }
        }

        /// <summary>
        /// Flips between silent and the settings' volume; turned on, the music starts again.
        /// Returns whether the music is now on.
        /// </summary>
        public bool Toggle()
        {
            _source.volume = Volume > 0 ? 0f : _settings.Volume;

            if (Volume > 0)
            {
                _source.Play();
            }

            return Volume > 0;
        }

        [Serializable]
        public class Settings
        {
            public AudioClip Music;
            public float Volume = 1f;
        }
    }
}
