// Stand-in for the Unity engine (UnityEngine, UnityEngine.Audio): AudioSource plays its clip on the frame
// clock (playing until the clip's length has passed, for ever when looping); there is no sound output.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        float m_start, m_oneShotEnd = -1f;
        bool m_playing;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }

        public bool isPlaying
        {
            get
            {
                if (Time.time < m_oneShotEnd) return true;
                return m_playing && clip != null && (loop || Time.time < m_start + clip.length);
            }
        }

        public void Play() { PlayDelayed(0f); }
        public void PlayDelayed(float delay) { m_playing = true; m_start = Time.time + delay; }
        public void Stop() { m_playing = false; m_oneShotEnd = -1f; }
        /// <summary>Plays the clip once beside the source's own clip.</summary>
        public void PlayOneShot(AudioClip oneShot) { if (oneShot != null) m_oneShotEnd = Mathf.Max(m_oneShotEnd, Time.time + oneShot.length); }
    }
}

namespace UnityEngine.Audio
{
}
