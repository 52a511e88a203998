/*
 * Moves one fired bullet across the view on a tick-based timeline, either bouncing between the
 * view edges or heading for a locked fish. Init records the seat and ids, aims the bullet from the
 * seat's fire position through InitTransform, and then starts either the edge path or the fish
 * path. Each path stores start and end points plus start and end ticks. Update turns the elapsed
 * ticks into a fraction and passes it to the overridable Step. At the end of a path it either
 * bounces and plans the next edge segment, or stops and reports a hit on the fish. Subclasses draw
 * the motion in Step and spawn the hit effect in DieEffect.
 */
using UnityEngine;

namespace Fish
{
    public class BulletNode : MonoBehaviour
    {
        /// <summary>
        /// Must be assigned before InitTransform runs, because every placement and rotation goes
        /// through it.
        /// </summary>
        public Transform cachedTrans;	    // 自己的Transform
        [HideInInspector]
        public int seatId;			// 座位号
        [HideInInspector]
        public int bulletId;			// 子弹Id
        [HideInInspector]
        public FishNode fishNode = null;	// 关联节点
        /// <summary>
        /// True only while on an edge path; MoveToFish and Die turn it off.
        /// </summary>
        [HideInInspector]
        public bool enableCollide = false;	// 是否开启碰撞检测
        protected Vector2 srcPoint;		// 移动起点
        protected Vector2 dstPoint;		// 移动终点
        /// <summary>
        /// Both come from Utils.Tick. Update moves the bullet only while dstTick &gt; srcTick, so
        /// setting both to 0 freezes it.
        /// </summary>
        protected long srcTick;		// 移动起始
        protected long dstTick;		// 移动终止

        private int bulletSpeed;		// 子弹速度
        private Vector2 moveDir;    // 单位化的发射方向

        /// <summary>
        /// Offset from the fire position to where a new bullet appears, along moveDir.
        /// </summary>
        private const int BATTERY_RADIUS = 1; // 子弹自动描准受炮台影响半径

        /// <summary>
        /// Direction of travel converted to design space; it is sent with every hit report.
        /// </summary>
        public Vector2 dir
        {
            get { return Position.View2Design(moveDir); }
        }

        public float rotation
        {
            get
            {
                return cachedTrans.localEulerAngles.z;
            }
            set
            {
                cachedTrans.localEulerAngles = new Vector3(0, 0, value);
            }
        }
        /// <summary>
        /// A null fishNode sends the bullet to the view edge with collision on. Otherwise it flies
        /// to the fish's anchor with collision off.
        /// </summary>
        public void Init(int seatId, int bulletId, int weaponId, Vector2 ptView, FishNode fishNode = null)
        {
            this.cachedTrans = transform;
            this.seatId = seatId;
            this.bulletId = bulletId;
            this.fishNode = fishNode;

            InitTransform(weaponId, ptView, fishNode);

            if (fishNode == null)
            {
                MoveToEdge();
            }
            else
            {
                MoveToFish();
            }
        }

        /// <summary>
        /// Releases the locked fish and plans an edge path from the current position, so Update
        /// takes the bouncing branch from now on.
        /// </summary>
        public virtual void MoveFreely()
        {
            fishNode = null;
            MoveToEdge();
        }

        /// <summary>
        /// Collision is switched off first, so the bullet stops counting as a hit for the rest of
        /// the frame, since Destroy only removes the object later.
        /// </summary>
        public virtual void Die(bool hasEffect = false)
        {
            enableCollide = false;
            if (hasEffect)
            {
                DieEffect();
            }
            Destroy(gameObject);
        }

        /// <summary>
        /// Aims like InitTransform but takes a direction rather than a target point. It measures
        /// the angle between dir and the seat's barrel axis (seat position to fire position),
        /// clamps it, and rotates the barrel axis by it to get moveDir. For example, a dir equal to
        /// the barrel axis gives angle 0, so moveDir is the barrel axis and the rotation is 0.
        /// </summary>
        protected void Rotate(Vector2 dir)
        {
            Vector2 posSeat = Position.GetSeatPositionView(seatId);
            Vector2 posFire = Position.GetFirePositionView(seatId);
            Vector2 dirRotate = posFire - posSeat;
            float angle = Vector2.SignedAngle(dir, dirRotate);
            // Limits the shot to 98 degrees on either side of the barrel axis; a target 120
            // degrees off is fired at 98.
            angle = Mathf.Clamp(angle, -98, 98);
            Utils.Rotate(ref dirRotate, Vector2.zero, Mathf.Deg2Rad * -angle);

            // Seats 3 and up turn only the sprite by an extra 180 degrees; moveDir was already
            // taken from the rotated barrel axis and is unaffected.
            if (seatId >= 3)
            {
                angle += 180f;
            }
            rotation = -angle;
            moveDir = dirRotate.normalized;
        }

        protected virtual void Step(float alpha){}

        protected virtual void DieEffect(){}

        /// <summary>
        /// The aim point is the fish anchor when a fish is locked, otherwise the given view point.
        /// The aim is clamped as in Rotate.
        /// </summary>
        protected virtual void InitTransform(int weaponId, Vector2 ptView, FishNode fishNode)
        {
            bulletSpeed = Config.GetWeaponSpeed(weaponId);

            //计算当前方向线性表达式
            Vector2 ptLock = fishNode == null ? ptView : fishNode.GetAnchor();
            Vector2 posSeat = Position.GetSeatPositionView(seatId);
            Vector2 posFire = Position.GetFirePositionView(seatId);
            Vector2 dirFire = ptLock - posFire;
            Vector2 dirRotate = posFire - posSeat;
            float angle = Vector2.SignedAngle(dirFire, dirRotate);
            angle = Mathf.Clamp(angle, -98, 98);
            Utils.Rotate(ref dirRotate, Vector2.zero, Mathf.Deg2Rad * -angle);

            if (seatId >= 3)
            {
                angle += 180f;
            }
            moveDir = dirRotate.normalized;
            // Spawns the bullet BATTERY_RADIUS along the shot direction from the fire position,
            // not at the fire position itself.
            cachedTrans.localPosition = posFire + moveDir * BATTERY_RADIUS;
            rotation = -angle;
        }

        // 移动到边界
        private void MoveToEdge()
        {
            //碰撞检测
            enableCollide = true;

            // 获取当前点和终点
            srcPoint = cachedTrans.localPosition;
            // Position.GetCollisionEdgePosView supplies the end point. OnReachEdgePoint later
            // tests it against the half view width and height to decide the bounce.
            dstPoint = Position.GetCollisionEdgePosView(srcPoint, moveDir);

            //计算移动时间
            Vector2 ptSrc = Position.View2Design(srcPoint);
            Vector2 ptDst = Position.View2Design(dstPoint);
            float dist = Vector2.Distance(ptSrc, ptDst);
            // Distance is measured in design space, so speed is in design units. For example, 500
            // units at speed 1000 gives 1000 * 500 / 1000 = 500 ticks.
            float time = 1000 * dist / bulletSpeed;
            srcTick = Utils.Tick;
            dstTick = srcTick + (long)time;
        }


        // 移动鱼群
        protected virtual void MoveToFish()
        {
            // 碰撞检测
            enableCollide = false;

            // 获取当前点和终点
            srcPoint = cachedTrans.localPosition;
            // The anchor is sampled once here; the travel time is not recomputed if the fish
            // moves.
            dstPoint = fishNode.GetAnchor();

            Vector2 ptSrc = Position.View2Design(srcPoint);
            Vector2 ptDst = Position.View2Design(dstPoint);
            // 目标点附近
            float dist = Vector2.Distance(ptSrc, ptDst);
            float time = 1000 * dist / bulletSpeed;
            srcTick = Utils.Tick;
            dstTick = srcTick + (long)time;
        }

        // 到达边界点时的处理
        private void OnReachEdgePoint()
        {
            //移动到目标点
            cachedTrans.localPosition = dstPoint;
            //确定反弹方向
            if (Mathf.Abs(Mathf.Abs(dstPoint.x) - Position.halfViewWidth) < 0.01f)
            {
                // A point within 0.01 of the left or right edge mirrors x and the sprite angle. A
                // corner matches both tests and mirrors both axes.
                moveDir.x = -moveDir.x;
                rotation = -rotation;
            }
            // The top or bottom edge mirrors y, and the angle becomes 180 minus itself; for
            // example, 30 becomes 150.
            if (Mathf.Abs(Mathf.Abs(dstPoint.y) - Position.halfViewHeight) < 0.01f)
            {
                moveDir.y = -moveDir.y;
                rotation = 180 - rotation;
            }
        }

        // 到达目标点时的处理
        private void OnReachLockPoint()
        {
            // Nothing is reported if the fish was released while the bullet was in flight.
            // Otherwise the hit goes to the single-player view or the networked view, according to
            // Game.isSingleMode.
            if (fishNode != null)
            {
                if (Game.isSingleMode)
                {
                    GameViewSingleMode.inst.BulletHit(seatId, bulletId, fishNode.fishId, dir);
                }
                else
                {
                    GameView.inst.BulletHit(seatId, bulletId, fishNode.fishId, dir);
                }
            }
        }

        // 移动帧
        private void Update()
        {
            // Both ticks are 0 before any path is planned and after a fish path ends, so the
            // bullet does nothing then.
            if (dstTick > srcTick)
            {
                // The fraction is not clamped and can pass 1 on a late frame. For example, src
                // 1000, dst 1500 and now 1250 give 0.5.
                float alpha = (float)(Utils.Tick - srcTick) / (dstTick - srcTick);
                Step(alpha);
                if (alpha >= 1f)
                {
                    // Free bullets chain segments: snap to the edge point, bounce, then plan the
                    // next segment from there.
                    if (fishNode == null)
                    {
                        //继续下一阶段路径
                        OnReachEdgePoint();
                        MoveToEdge();
                    }
                    else
                    {
                        //标记停止移动
                        srcTick = dstTick = 0;
                        OnReachLockPoint();
                    }
                }
            }
        }
    }
}
