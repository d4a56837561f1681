// Stand-in for the Unity engine's audio: AudioSource holds its settings and clip, AudioClip is a blank placeholder; no sound is played.
namespace UnityEngine
{
    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    public partial class AudioClip : Object
    {
        public float length { get { return 0f; } }
    }

    public partial class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float spatialBlend { get; set; }
        public AudioRolloffMode rolloffMode { get; set; }
        public float maxDistance { get; set; } = 500f;
        public float dopplerLevel { get; set; } = 1f;
        public float panStereo { get; set; }
        public float spread { get; set; }
        /// <summary>
        /// Stays false even after Play, whereas Unity reports true while the clip sounds.
        /// </summary>
        public bool isPlaying { get { return false; } }
        public void Play() { }
        public void PlayDelayed(float delay) { }
        public void Stop() { }
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }

    public partial class AudioListener : Behaviour { }
}
