using System;
using UnityEngine;
using Zenject;

namespace Common
{
    /// <summary>
    /// Plays the game's sounds through the scene's AudioSource.
    /// </summary>
    [RequireComponent(typeof(AudioSource))]
    public class AudioPlayer : MonoBehaviour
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
            _source.volume = settings.Volume;
        }

        /// <summary>
        /// Nothing plays while the sound is off.
        /// </summary>
        public void Play(AudioClip clip)
        {
            if (Volume > 0)
            {
                _source.PlayOneShot(clip);
            }
        }

        /// <summary>
        /// Flips between silent and the settings' volume; returns whether the sound is now on.
        /// </summary>
        public bool Toggle()
        {
            _source.volume = Volume > 0 ? 0f : _settings.Volume;
            return Volume > 0;
        }

        [Serializable]
        public class Settings
        {
            public float Volume = 1f;
        }
    }
}
