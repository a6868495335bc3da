// Stand-in for Unity's AudioClip and AudioSource: no sound; every play is recorded in Host.Played.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = frequency > 0 ? lengthSamples / (float)frequency : 0f };
        }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool mute;
        private bool _playing;
        private double _start;

        // Playing until stopped, or until the clip's length has passed unless it loops.
        public bool isPlaying => _playing && clip != null && (loop || Time.Now - _start < clip.length);

        public void Play()
        {
            if (clip == null || !CanPlay()) return;
            (_playing, _start) = (true, Time.Now);
            Host.Played.Add(clip);
        }

        public void PlayOneShot(AudioClip oneShot, float volumeScale = 1f)
        {
            if (oneShot != null && CanPlay()) Host.Played.Add(oneShot);
        }

        public void Stop() => _playing = false;

        private bool CanPlay()
        {
            if (isActiveAndEnabled) return true;
            Debug.LogWarning("Can not play a disabled audio source");
            return false;
        }
    }
}
