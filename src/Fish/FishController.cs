/*
 * Moves one fish along a path of points, times and angles, driven by the time elapsed since
 * beginMovingTick. Init and Unfreeze set beginMovingTick from the enter and frozen times. While
 * isMoving is set, Update calls CalcTransform each frame. CalcTransform interpolates the position
 * and, for some move types, the rotation, and raises events when the fish enters or leaves the
 * screen. Once path time passes the last time entry, the owning view is told the fish reached its
 * path end. Die either runs the rest of the path at four times speed or stops path movement and
 * tweens the fish. Anchors give the aim point and carry the lock, match and target marks.
 */
using DG.Tweening;
using UnityEngine;

namespace Fish
{
    // 鱼的移动控制脚本
    public class FishController : MonoBehaviour
    {
        /// <summary>
        /// Setup is called once in Init and again by CalcTransform whenever the fish turns across
        /// the vertical.
        /// </summary>
        public FishAdapter fishAdapt;
        /// <summary>
        /// World positions CheckInScreen tests; the fish counts as on screen while any one of these
        /// is in view.
        /// </summary>
        public Transform[] edgePoints;
        /// <summary>
        /// Changed only by CheckInScreen, and only on a transition; FishNode and GameView read it
        /// to gate collision, range checks and on-screen lists.
        /// </summary>
        public bool isInScreen = false;

        private Transform cachedTrans;
        /// <summary>
        /// GetAnchor falls back to the last element, so this array must hold at least one anchor
        /// when it or CalcNextPosition runs.
        /// </summary>
        public FishAnchor[] anchors;
        private int fishResId;
        private int fishId;
        private int fishType;
        private FishType.MoveType moveType;
        /// <summary>
        /// Parallel lists read index for index: times must rise, and path and angles must have at
        /// least as many entries as times.
        /// </summary>
        private Path wave;
        private double fishEnterTime;      // 鱼路径上的绝对时间
        private long beginMovingTick;      // 实际游动的tick
        /// <summary>
        /// Zero means normal speed; only Die sets it, for a bullet-hit fish with res id below 1200.
        /// </summary>
        private long beginFastTick;        // 鱼加速的开始时刻
        /// <summary>
        /// Latest interpolated position; ptTail holds the one before, and Die uses head minus tail
        /// as the heading.
        /// </summary>
        private Vector2 ptHead;
        private Vector2 ptTail;
        /// <summary>
        /// Rotation from the previous frame; it starts at 0 and is compared with the new rotation
        /// to spot a crossing of the ±90 degree line.
        /// </summary>
        private float prevRotation;
        private bool isMoving;
        private bool isSingleMode;
        /// <summary>
        /// 初始化鱼的路径和移动数据。
        /// </summary>
        public void Init(int fishResId, int fishId, int pathId, double enterTime, double frozenTime, bool isSingleMode)
        {
            // Cached before CalcTransform below, which writes through it.
            this.cachedTrans = this.transform;

            this.fishResId = fishResId;
            this.fishId = fishId;
            this.isSingleMode = isSingleMode;

            Config.Fish fish = Config.GetFish(fishResId);
            this.fishType = fish.fishType;
            this.moveType = FishType.GetMoveType(fishResId);

            this.wave = Path.Get(pathId);
            this.fishEnterTime = enterTime;

            // Path time at the first frame is frozenTime0 - fishEnterTime; e.g. enterTime 2 and
            // frozenTime0 5 give beginMovingTick = Tick - 3000, so the fish starts 3 s into its
            // path.
            float frozenTime0 = (float)Utils.GetServerTimeElapse(frozenTime);
            this.beginMovingTick = Utils.Tick + (long)((this.fishEnterTime - frozenTime0) * 1000);
            this.ptTail = wave.path[0];
            // The head starts 1% of the way toward the second point so head minus tail is a
            // nonzero heading before any frame runs; the path needs at least two points.
            this.ptHead = wave.path[0] + (wave.path[1] - wave.path[0]) * 0.01f;
            // A nonzero frozenTime spawns the fish frozen; Update leaves it in place until
            // Unfreeze.
            this.isMoving = frozenTime == 0;
            // Places the fish once even when frozen, so it appears at its path spot before the
            // first Update.
            this.CalcTransform();
            this.fishAdapt.Setup();
        }

        /// <summary>
        /// 鱼冻结
        /// </summary>
        public void Freeze()
        {
            isMoving = false;
        }

        /// <summary>
        /// 解冻继续游动。
        /// </summary>
        public void Unfreeze(double frozenTime, double unfrozenTime)
        {
            isMoving = true;
            // beginMovingTick is recomputed from the current fishEnterTime; the frozen span is
            // then added to fishEnterTime, so it only shifts later Unfreeze calls.
            float frozenTime0 = (float)Utils.GetServerTimeElapse(frozenTime);
            this.beginMovingTick = Utils.Tick + (long)((this.fishEnterTime - frozenTime0) * 1000);
            this.fishEnterTime += unfrozenTime - frozenTime;
        }

        /// <summary>
        /// 鱼死亡
        /// </summary>
        public void Die(int reason, float dirx, float diry)
        {
            switch ((FishDieReason)reason)
            {
                case FishDieReason.BulletHit:
                    {
                        // Res ids below 1200 keep following the path at four times speed (see
                        // CalcTransform); others leave the path and coast.
                        if (fishResId < 1200)
                        {
                            this.beginFastTick = Utils.Tick;
                        }
                        else
                        {
                            this.isMoving = false;
                            // Heading from the last two path positions; the fish slides 16 units
                            // that way over one second at constant speed.
                            Vector2 dir = (this.ptHead - this.ptTail).normalized;
                            Vector2 target = (Vector2)cachedTrans.localPosition + dir * 16;
                            ShortcutExtensions.DOLocalMove(this.cachedTrans, target, 1).SetEase(Ease.Linear);
                        }
                        break;
                    }
                case FishDieReason.Lottery:
                    {
                        // Path movement stops for every lottery death; only res ids below 1200 get
                        // a short ease-out push along the given direction, first mapped from
                        // design to view space.
                        this.isMoving = false;
                        if (fishResId < 1200)
                        {
                            Vector2 dir = Position.Design2View(new Vector2(dirx, diry)).normalized;
                            Config.Fish fish = Config.GetFish(fishResId);
                            float dist = Mathf.Pow(fish.score, 0);
                            Vector2 target = (Vector2)cachedTrans.localPosition + dir * dist;
                            ShortcutExtensions.DOLocalMove(this.cachedTrans, target, 0.25f).SetEase(Ease.OutCubic);
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// 获取锚点位置：取第一个在屏幕内的锚点；如果找不到这样的位置，则取最后一个位置。
        /// </summary>
        public Vector2 GetAnchor()
        {
            foreach (var anchor in this.anchors)
            {
                Vector3 ptWorld = anchor.cachedTrans.position;
                if (Position.CheckInScreenView(ptWorld))
                {
                    return Position.ConvertPtView(ptWorld);
                }
            }
            return Position.ConvertPtView(this.anchors[this.anchors.Length - 1].cachedTrans.position);
        }

        /// <summary>
        /// Forwards to every anchor; the clear methods and the other mark methods below follow the
        /// same pattern.
        /// </summary>
        public void SetLockMark(bool isAnim)
        {
            foreach (var anchor in this.anchors)
            {
                anchor.SetLockMark(isAnim);
            }
        }

        public void ClearLockMark()
        {
            foreach (var anchor in this.anchors)
            {
                anchor.ClearLockMark();
            }
        }

        public void SetMatchMark()
        {
            foreach (var anchor in this.anchors)
            {
                anchor.SetMatchMark();
            }
        }

        public void ClearMatchMark()
        {
            foreach (var anchor in this.anchors)
            {
                anchor.ClearMatchMark();
            }
        }

        public void SetTargetMark()
        {
            foreach (var anchor in this.anchors)
            {
                anchor.SetTargetMark();
            }
        }

        public void ClearTargetMark()
        {
            foreach (var anchor in this.anchors)
            {
                anchor.ClearTargetMark();
            }
        }

        /// <summary>
        /// Predicts the anchor position time seconds ahead by adding to the current anchor the
        /// offset from localPosition to the path point at that future time; a frozen fish returns
        /// the current anchor, and past the path end the raw last path point is returned with no
        /// anchor offset.
        /// </summary>
        public Vector2 CalcNextPosition(float time)
        {
            Vector3 ptAnchor = this.GetAnchor(); // 瞬时锚点位置
            if (!this.isMoving)
            {
                return ptAnchor;
            }
            // Lookahead path time; beginFastTick is not applied here, so a sped-up fish is
            // predicted at normal speed.
            float curve_time = (Utils.Tick - beginMovingTick) / 1000.0f + time;
            int i = 1;
            // Finds the first i with times[i] past the target time; starting at 1 keeps i - 1 a
            // valid index.
            for (; i < wave.times.Count; i++)
            {
                if (wave.times[i] > curve_time)
                {
                    break;
                }
            }
            if (i >= wave.times.Count)
            {
                return wave.path[wave.path.Count - 1];
            }
            else
            {
                // e.g. times 2 and 4 with curve_time 3 give ratio 0.5, halfway between path[i - 1]
                // and path[i].
                float ratio = (curve_time - wave.times[i - 1]) / (wave.times[i] - wave.times[i - 1]);
                Vector3 target = Vector3.Lerp(wave.path[i - 1], wave.path[i], ratio);
                return ptAnchor + target - cachedTrans.localPosition;
            }
        }

        /// <summary>
        /// 重新计算鱼的位置和角度
        /// </summary>
        private bool CalcTransform()
        {
            float semGameTime; // 鱼在路径上时间
            // Returns true while path time lies before the last time entry; false once it reaches
            // it, which Update treats as the path end.
            if (this.beginFastTick > 0)
            {
                long distance0 = this.beginFastTick - this.beginMovingTick;
                long elapsedTick = Utils.Tick - this.beginFastTick;
                // After the speed-up, time runs four times as fast: e.g. 2000 ms before it and 500
                // ms after give (2000 + 2000) / 1000 = 4 s of path time.
                semGameTime = (distance0 + elapsedTick * 4f) / 1000f;
            }
            else
            {
                semGameTime = (Utils.Tick - this.beginMovingTick) / 1000f;
            }
            int i = 1;
            for (; i < wave.times.Count; i++)
            {
                if (wave.times[i] > semGameTime)
                {
                    break;
                }
            }
            bool hit = (i < wave.times.Count);
            if (hit)
            {
                float ratio = (semGameTime - wave.times[i - 1]) / (wave.times[i] - wave.times[i - 1]);
                // The old head becomes the tail before the new head is written, so Die always sees
                // the latest step as the heading.
                this.ptTail = this.ptHead;
                cachedTrans.localPosition = this.ptHead = Vector3.Lerp(wave.path[i - 1], wave.path[i], ratio);
                // Only move type 0 and TurnNotRotate rotate here; other move types keep whatever
                // rotation they have.
                if ((int)moveType == 0
                    || moveType == FishType.MoveType.TurnNotRotate)
                {
                    // 游动方位、角度
                    float rotationDelta = wave.angles[i] - wave.angles[i - 1];
                    // Wraps the delta into [-180, 180] so interpolation turns the short way: from
                    // 170 to -170 the raw delta -340 becomes 20.
                    if (rotationDelta > 180) rotationDelta -= 360;
                    if (rotationDelta < -180) rotationDelta += 360;
                    float rotation = wave.angles[i - 1] + rotationDelta * ratio;
                    if (moveType == FishType.MoveType.TurnNotRotate)
                    {
                        // Headings strictly between -90 and 90 become 0 and all others 180, so the
                        // fish only ever faces one of two ways.
                        rotation = (rotation > -90 && rotation < 90) ? 0 : 180;
                    }
                    cachedTrans.localEulerAngles = new Vector3(0, 0, rotation);

                    // Compares which side of 90 degrees |rotation| is on before and after; because
                    // prevRotation starts at 0, a first rotation beyond ±90 also triggers Setup.
                    // fishType 1 is skipped.
                    if (fishType != 1 && Mathf.Sign(Mathf.Abs(this.prevRotation) - 90) != Mathf.Sign(Mathf.Abs(rotation) - 90))
                    {//方向改变时，重新计算锚点位置
                        this.fishAdapt.Setup();
                    }
                    this.prevRotation = rotation;
                }
                this.CheckInScreen();
                return true;
            }
            return false;
        }

        // 检查鱼是否在屏幕内
        private void CheckInScreen()
        {
            // The first edge point found in view ends the check; the in event fires only on the
            // change from off to on screen.
            for (int i = 0, size = this.edgePoints.Length; i < size; i++)
            {
                if (Position.CheckInScreenView(edgePoints[i].position))
                {
                    if (!isInScreen)
                    {
                        isInScreen = true;
                        EventCenter.Trigger("inner_fish_in_screen", fishId, fishResId);
                    }
                    return;
                }
            }
            // Reached only when no edge point is in view; the view and event are told once per
            // exit, not every frame.
            if (isInScreen)
            {
                isInScreen = false;
                if (this.isSingleMode)
                {
                    GameViewSingleMode.inst.FishOutScreen(this.fishId);
                }
                else
                {
                    GameView.inst.FishOutScreen(this.fishId);
                }
                EventCenter.Trigger("inner_fish_out_screen", fishId, fishResId);
            }
        }

        void Update()
        {
            // A frozen or dying fish skips path updates, so it never reaches OnReachPathEnd.
            if (!isMoving)
            {
                return;
            }
            if (!CalcTransform())
            {
                OnReachPathEnd();
            }
        }

        /// <summary>
        /// Sends the path-end death to whichever view owns this fish, chosen by the isSingleMode
        /// flag given to Init.
        /// </summary>
        private void OnReachPathEnd()
        {
            if (this.isSingleMode)
            {
                GameViewSingleMode.inst.FishDie(this.fishId, (int)FishDieReason.ReachPathEnd);
            }
            else
            {
                GameView.inst.FishDie(this.fishId, (int)FishDieReason.ReachPathEnd);
            }
        }
    }
}
