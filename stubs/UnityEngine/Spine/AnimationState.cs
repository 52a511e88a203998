// Stand-in for the Spine runtime's AnimationState, TrackEntry and Animation: no skeleton data, so each animation has a
// placeholder duration (Animation.DefaultDuration); tracks play, queue, loop and fire Start / Complete / End on the
// frame clock, as the Spine runtime does.
using System.Collections.Generic;

namespace Spine
{
    public class Animation
    {
        public static float DefaultDuration = 1f;
        public Animation(string name, float duration) { Name = name; Duration = duration; }
        public string Name { get; }
        public float Duration { get; set; }
        public override string ToString() => Name;
    }

    public class TrackEntry
    {
        public event AnimationState.TrackEntryDelegate Start, End, Complete;
        public Animation Animation { get; internal set; }
        public int TrackIndex { get; internal set; }
        public bool Loop { get; set; }
        public float Delay { get; set; }
        public float TimeScale { get; set; } = 1f;
        public float TrackTime { get; set; }
        public TrackEntry Next { get; internal set; }
        public bool IsComplete => TrackTime >= Animation.Duration;
        internal void OnStart() => Start?.Invoke(this);
        internal void OnEnd() => End?.Invoke(this);
        internal void OnComplete() => Complete?.Invoke(this);
        public override string ToString() => Animation.Name;
    }

    public class AnimationState
    {
        readonly List<TrackEntry> tracks = new List<TrackEntry>();
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);
        public event TrackEntryDelegate Start, End, Complete;
        public float TimeScale { get; set; } = 1f;

        public TrackEntry GetCurrent(int trackIndex) => trackIndex < tracks.Count ? tracks[trackIndex] : null;

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var e = NewEntry(trackIndex, animationName, loop);
            SetCurrent(trackIndex, e);
            return e;
        }

        // A delay <= 0 counts from the end of the last queued animation, as in Spine.
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            var e = NewEntry(trackIndex, animationName, loop);
            var last = GetCurrent(trackIndex);
            if (last == null) { e.Delay = delay > 0 ? delay : 0; SetCurrent(trackIndex, e); return e; }
            while (last.Next != null) last = last.Next;
            if (delay <= 0)
            {
                float d = last.Animation.Duration;
                delay += d <= 0 ? last.TrackTime : last.Loop ? d * (1 + (int)(last.TrackTime / d)) : System.Math.Max(d, last.TrackTime);
            }
            e.Delay = delay;
            last.Next = e;
            return e;
        }

        public void ClearTracks()
        {
            for (int i = 0; i < tracks.Count; i++) ClearTrack(i);
        }

        public void ClearTrack(int trackIndex)
        {
            var e = GetCurrent(trackIndex);
            if (e == null) return;
            tracks[trackIndex] = null;
            Fire(e, 2);
        }

        public void Update(float delta)
        {
            delta *= TimeScale;
            for (int i = 0; i < tracks.Count; i++)
            {
                var e = tracks[i];
                if (e == null) continue;
                float d = delta * e.TimeScale;
                if (e.Delay > 0) { e.Delay -= d; if (e.Delay > 0) continue; d = -e.Delay; e.Delay = 0; }
                float before = e.TrackTime, dur = e.Animation.Duration;
                e.TrackTime += d;
                if (dur > 0 && e.Loop) for (int n = (int)(e.TrackTime / dur) - (int)(before / dur); n > 0; n--) Fire(e, 1);
                else if (before < dur && e.TrackTime >= dur || dur <= 0 && before == 0) Fire(e, 1);
                var next = e.Next;
                if (next != null && e.TrackTime >= next.Delay && tracks[i] == e)
                {
                    float carry = (e.TrackTime - next.Delay) / e.TimeScale * next.TimeScale;
                    next.Delay = 0;
                    SetCurrent(i, next);
                    next.TrackTime = carry;
                }
            }
        }

        /// <summary>
        /// Any name is accepted and gets Animation.DefaultDuration as read at this moment, so a
        /// later change to that field leaves existing entries alone. The Spine runtime instead
        /// looks the name up in the skeleton data and throws ArgumentException for a name it does
        /// not find.
        /// </summary>
        TrackEntry NewEntry(int trackIndex, string name, bool loop) =>
            new TrackEntry { Animation = new Animation(name, Animation.DefaultDuration), TrackIndex = trackIndex, Loop = loop };

        void SetCurrent(int index, TrackEntry e)
        {
            while (tracks.Count <= index) tracks.Add(null);
            var old = tracks[index];
            tracks[index] = e;
            if (old != null) Fire(old, 2);
            Fire(e, 0);
        }

        void Fire(TrackEntry e, int kind)
        {
            if (kind == 0) { e.OnStart(); Start?.Invoke(e); }
            else if (kind == 1) { e.OnComplete(); Complete?.Invoke(e); }
            else { e.OnEnd(); End?.Invoke(e); }
        }
    }
}
