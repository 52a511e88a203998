/*
 * Reads one ball's recorded flight from a binary blob and keeps it for lookup. Parse walks a
 * ByteBuffer in a fixed order: a header, then three counted sections, each made of a count and
 * that many records. The sections are per-ball trigger totals, collision events tagged with a
 * frame, and a list of 2D positions. GetRewardBallTriggerNum then answers queries from the parsed
 * totals, so it only gives meaningful results after Parse has run.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// 碰撞统计类
    /// </summary>
    public class CollisionStatistic
    {
        public EFixedBallType BallType { private set; get; }
        public int BallIndex { private set; get; }
        public int TriggerCount { private set; get; }

        public CollisionStatistic(EFixedBallType ballType, int ballIndex, int triggerCount)
        {
            this.BallType = ballType;
            this.BallIndex = ballIndex;
            this.TriggerCount = triggerCount;
        }

        /// <summary>
        /// Raises the stored count by one in place; the type and index stay as the constructor set
        /// them.
        /// </summary>
        public void Trigger()
        {
            TriggerCount++;
        }
    }

    /// <summary>
    /// 碰撞事件
    /// </summary>
    public class CollisionEvent
    {
        public EFixedBallType BallType { private set; get; }
        public int BallIndex { private set; get; }
        public int Frame { private set; get; }

        public CollisionEvent(EFixedBallType ballType, int ballIndex, int frame)
        {
            this.BallType = ballType;
            this.BallIndex = ballIndex;
            this.Frame = frame;
        }
    }



    /// <summary>
    /// 球的轨迹
    /// </summary>
    public class BallTrack
    {
        public int SceneID { private set; get; }
        public int BornIndex { private set; get; }
        public int DeadIndex { private set; get; }
        public float LifeTime { private set; get; }
        public float Velocity { private set; get; }
        public int GlobalTriggerCount { private set; get; }
        public int GroundTriggerCount { private set; get; }
        /// <summary>
        /// Private, so it is read only through GetRewardBallTriggerNum; the capacities are starting
        /// sizes only, and each list grows past them as needed.
        /// </summary>
        private readonly List<CollisionStatistic> Statistic = new List<CollisionStatistic>(100);
        public readonly List<CollisionEvent> TrackEvents = new List<CollisionEvent>(100);
        public readonly List<Vector2> TrackPositions = new List<Vector2>(2000);
        /// <summary>
        /// Replaced by a new buffer on every Parse call.
        /// </summary>
        MotionFramework.IO.ByteBuffer _buffer;

        public void Parse(byte[] data)
        {
            _buffer = new MotionFramework.IO.ByteBuffer(data);

            // The lists are cleared first so that a reused BallTrack never mixes entries from an
            // earlier record with the new one.
            Statistic.Clear();
            TrackEvents.Clear();
            TrackPositions.Clear();

            // Head
            SceneID = _buffer.ReadInt();
            // Each read advances the buffer position, so the reads must match the order the data
            // was written in; swapping two lines shifts every later value.
            BornIndex = _buffer.ReadInt();
            DeadIndex = _buffer.ReadInt();
            LifeTime = _buffer.ReadFloat();
            Velocity = _buffer.ReadFloat();
            GlobalTriggerCount = _buffer.ReadInt();
            GroundTriggerCount = _buffer.ReadInt();
            // If this count is zero or negative, the loop adds no statistics.
            int statisticCount = _buffer.ReadInt();

            // Statistic
            for (int i = 0; i < statisticCount; i++)
            {
                // Each statistic record is three ints: the type, the index and the trigger count.
                EFixedBallType ballType = (EFixedBallType)_buffer.ReadInt();
                int ballIndex = _buffer.ReadInt();
                int triggerCount = _buffer.ReadInt();
                Statistic.Add(new CollisionStatistic(ballType, ballIndex, triggerCount));
            }

            // This count is read only after every statistic record has been consumed.
            int eventCount = _buffer.ReadInt();

            // Events
            for (int i = 0; i < eventCount; i++)
            {
                EFixedBallType ballType = (EFixedBallType)_buffer.ReadInt();
                int ballIndex = _buffer.ReadInt();
                int frame = _buffer.ReadInt();
                TrackEvents.Add(new CollisionEvent(ballType, ballIndex, frame));
            }

            int posCount = _buffer.ReadInt();

            // Position
            for (int i = 0; i < posCount; i++)
            {
                // Coordinates are stored as 16-bit shorts scaled by ten, so a stored 123 becomes
                // 12.3; this limits precision to 0.1 and the range to about plus or minus 3276.7.
                float x = _buffer.ReadShort() / 10f;
                float y = _buffer.ReadShort() / 10f;
                TrackPositions.Add(new Vector2(x, y));
            }            
        }

        /// <summary>
        /// 获取奖励球的触发次数
        /// </summary>
        /// <param name="ballType"></param>
        /// <returns></returns>
        public int GetRewardBallTriggerNum(EFixedBallType ballType)
        {
            // Asking for ObstacleBall throws ArgumentException instead of returning a count.
            if (ballType == EFixedBallType.ObstacleBall)
                throw new System.ArgumentException();

            // Matches on type only and ignores BallIndex; if several entries share a type, only
            // the first one's count is returned, and 0 is returned when none match.
            foreach (var statistic in Statistic)
            {
                if (statistic.BallType == ballType)
                    return statistic.TriggerCount;
            }
            return 0;
        }
    }
}
