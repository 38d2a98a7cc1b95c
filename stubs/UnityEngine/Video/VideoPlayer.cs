// Stand-in for UnityEngine.Video's VideoPlayer (Unity engine): keeps the playing state only.
namespace UnityEngine.Video
{
    public partial class VideoPlayer : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }
}
