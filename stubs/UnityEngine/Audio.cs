// Stand-in for Unity's AudioClip and AudioSource: no sound; every play is recorded in Host.Played.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        /// <summary>
        /// Only the name is kept, whereas Unity's clip also reports its channels, frequency and
        /// samples.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name };
        }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;

        public void Play()
        {
            if (clip == null || !CanPlay()) return;
            Host.Played.Add(clip);
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            if (oneShot != null && CanPlay()) Host.Played.Add(oneShot);
        }

        private bool CanPlay()
        {
            if (isActiveAndEnabled) return true;
            Debug.LogWarning("Can not play a disabled audio source");
            return false;
        }
    }
}
