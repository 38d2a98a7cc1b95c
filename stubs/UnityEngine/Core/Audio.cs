// Stand-in for UnityEngine's AudioSource and AudioClip (Unity engine): silent, but keeps clip and playing state over frame time.
namespace UnityEngine
{
    public partial class AudioClip : Object
    {
        public int samples, channels = 1, frequency = 44100;
        public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { m_Name = name, samples = lengthSamples, channels = channels, frequency = frequency };
        }
    }

    // A non-looping clip stops playing once its length has passed in Time.time.
    public partial class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        bool playing, paused;
        float startTime;

        public bool isPlaying
        {
            get
            {
                if (playing && !paused && !loop && (clip == null || Time.time - startTime >= clip.length)) playing = false;
                return playing && !paused;
            }
        }

        public void Play() { playing = true; paused = false; startTime = Time.time; }
        public void Stop() { playing = false; paused = false; }
        public void Pause() { if (isPlaying) paused = true; }
    }
}
