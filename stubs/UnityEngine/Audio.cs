// Stand-in for the Unity engine (UnityEngine, UnityEngine.Audio): AudioSource plays its clip on the frame
// clock (playing until the clip's length has passed, for ever when looping); there is no sound output.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        float m_start;
        bool m_playing;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }

        public bool isPlaying
        {
            get
            {
                return m_playing && clip != null && (loop || Time.time < m_start + clip.length);
            }
        }

        public void PlayDelayed(float delay) { m_playing = true; m_start = Time.time + delay; }
        public void Stop() { m_playing = false; }
    }
}

namespace UnityEngine.Audio
{
}
