// Stand-in for Unity's VideoPlayer and VideoClip: no decoder here, so every video is empty: after Play, the next
// frame fires started and the one after it reaches the end (loopPointReached). Only the members src calls.
namespace UnityEngine.Video
{
    public enum VideoSource { VideoClip = 0, Url = 1 }

    public sealed class VideoClip : Object { }

    public sealed class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public event EventHandler loopPointReached, started;
        public string url { get; set; }
        public VideoSource source { get; set; }
        public bool skipOnDrop { get; set; }
        public RenderTexture targetTexture { get; set; }
        public double length => 0;
        public bool isPlaying { get; private set; }
        int playId;

        public void Play()
        {
            if (isPlaying) return;
            isPlaying = true;
            int id = ++playId;
            EngineCore.Later(() =>
            {
                if (id != playId || !isPlaying) return;
                started?.Invoke(this);
                EngineCore.Later(() => { if (id == playId && isPlaying) { isPlaying = false; loopPointReached?.Invoke(this); } });
            });
        }
        public void Pause() { isPlaying = false; playId++; }
        public void Stop() { isPlaying = false; playId++; }
    }
}
