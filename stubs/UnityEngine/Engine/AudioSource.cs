// Stand-in for Unity's AudioSource: plays nothing, keeps its state. Placeholder clips have no length, so a
// one-shot source stops playing after the frame it started; a looping one plays until stopped.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        bool playing, paused;
        int startFrame;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;
        public bool isPlaying => playing && !paused && (loop || Time.frameCount == startFrame);

        public void Play() { playing = true; paused = false; startFrame = Time.frameCount; }
        public void Stop() { playing = false; paused = false; }
        public void Pause() { paused = true; }
        public void UnPause() { paused = false; }
    }
}
