/*
 * Runs the laser skill for one seat. For the local seat, Init registers a touch listener: dragging
 * rotates the battery, and releasing fires through a "laser_fire" event and a network message.
 * When "laser_fire" arrives for this seat, _FireLaser runs after 0.4 s, spawns and aims the head,
 * tail and body prefabs, and Update then moves the head toward the screen edge by tick
 * interpolation while stretching the body. At each edge the direction is reflected and a new body
 * segment starts, up to maxRebound times. Each frame the live segment and all finished segments
 * are tested against fish. "laser_end" shrinks the bodies, shows a big win locally, and removes
 * the object.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Fish
{
    public class GameEffectLaser : MonoBehaviour
    {

        Transform transHead;
        Transform transBody;

        /// <summary>
        /// A unit direction in UI space; each bounce flips the sign of its x or y.
        /// </summary>
        Vector2 moveDir;

        /// <summary>
        /// Design-space distance is divided by this to give a duration in Utils.Tick units. For
        /// example, 600 units of distance gives 400 ticks.
        /// </summary>
        float speed = 1.5f;


        /// <summary>
        /// Start and end ticks of the current segment, between which Update interpolates.
        /// </summary>
        long prevCollideTick;
        long nextCollideTick;

        /// <summary>
        /// UI-space start and end of the current segment.
        /// </summary>
        Vector2 prevPoint;
        Vector2 nextPoint;

        /// <summary>
        /// Counts the bounces made. With maxRebound at 3, the head is removed at the fourth edge,
        /// so at most four body segments exist.
        /// </summary>
        int rebound;
        const int maxRebound = 3;

        Vector3 bodyCurrScale = Vector3.one;
        /// <summary>
        /// Target y scale for the current body, equal to the segment length divided by 640.
        /// </summary>
        float bodyNextScale;

        int evtId;

        /// <summary>
        /// True only for the local seat until the first touch ends; after that, OnTouchBegin
        /// refuses touches.
        /// </summary>
        bool readyFire = false;
        TouchListener listener;
        float laserWidth;

        bool hasEnergy = true;
        float timer = 0f;

        int seatId;
        int skillId;

        /// <summary>
        /// Fish ids already reported; cleared on every 60th frame.
        /// </summary>
        List<int> collideFishes = new List<int>();

        /// <summary>
        /// Prefab names keyed by skillId. Only 5106 to 5109 are filled, so any other skillId makes
        /// the lookups in _FireLaser and _CreatLaser throw.
        /// </summary>
        private Dictionary<int, string> laserHead = new Dictionary<int, string>();
        private Dictionary<int, string> laserBody = new Dictionary<int, string>();
        private Dictionary<int, string> laserTail = new Dictionary<int, string>();

        /// <summary>
        /// View-space start point of each segment, plus one final point when the head is removed.
        /// Consecutive pairs form the finished segments used for collision.
        /// </summary>
        private List<Vector2> edgePoints = new List<Vector2>();

        /// <summary>
        /// Every body segment created, so that _LaserOver can shrink each of them.
        /// </summary>
        private List<GameObject> laserBodies = new List<GameObject>();

        #region Init

        private void OnEnable()
        {
            EventCenter.Listen("laser_fire", OnEventLaserFire);
            EventCenter.Listen("laser_end", OnEventLaserEnd);
        }
        /// <summary>
        /// Also removes the touch listener, so a local laser stops taking touches once disabled.
        /// </summary>
        private void OnDisable()
        {
            EventCenter.Ignore("laser_fire", OnEventLaserFire);
            EventCenter.Ignore("laser_end", OnEventLaserEnd);
            TouchEngine.Remove(listener);
        }

        /// <summary>
        /// The dictionaries are filled with Add, so Init must run once per instance; a second call
        /// throws on the duplicate keys.
        /// </summary>
        public void Init(int seatId, int skillId)
        {
            this.seatId = seatId;
            this.skillId = skillId;
            if (seatId == Game.seatId)
            {
                readyFire = true;
                InitTouchListener();
            }
            laserHead.Add(5106, "e_shandian_leve01_tou");
            laserHead.Add(5107, "e_shandian_leve02_tou");
            laserHead.Add(5108, "e_shandian_leve03_tou");
            laserHead.Add(5109, "e_shandian_leve04_tou");
            laserBody.Add(5106, "e_shandian_leve01");
            laserBody.Add(5107, "e_shandian_leve02");
            laserBody.Add(5108, "e_shandian_leve03");
            laserBody.Add(5109, "e_shandian_leve04");
            laserTail.Add(5106, "e_shandian_leve01_mask");
            laserTail.Add(5107, "e_shandian_leve02_mask");
            laserTail.Add(5108, "e_shandian_leve03_mask");
            laserTail.Add(5109, "e_shandian_leve04_mask");

        }

        public void InitTouchListener()
        {
            listener = new TouchListener();
            listener.swallow = true;
            listener.onTouchBegin += OnTouchBegin;
            listener.onTouchMove += OnTouchMove;
            listener.onTouchEnd += OnTouchEnd;
            TouchEngine.Add(listener);
        }

        #endregion

        #region Touch

        public bool OnTouchBegin(Vector2 ptUI)
        {
            if (readyFire == false)
                return false;
            return true;
        }

        /// <summary>
        /// Rotates the battery of Me.userId toward the raw UI touch point while dragging.
        /// </summary>
        public void OnTouchMove(Vector2 ptUI)
        {
            EventCenter.Trigger("rotate_battery", Me.userId, ptUI);
        }

        /// <summary>
        /// Firing is triggered locally at once with the UI point and also sent to the server as
        /// screen percentages. The listener stays registered, but readyFire now blocks new touches.
        /// </summary>
        public void OnTouchEnd(Vector2 ptUI)
        {
            readyFire = false;
            EventCenter.Trigger("laser_fire", Game.seatId, ptUI, skillId);

            NetSender.LaserFire(Position.Value2PercentUI(ptUI));
        }

        #endregion

        #region Action

        /// <summary>
        /// arr[0] is the seat and arr[1] the UI target point; any extra items, such as the skillId
        /// passed by OnTouchEnd, are ignored. Firing waits 0.4 s.
        /// </summary>
        void OnEventLaserFire(params object[] arr)
        {
            int seatId = (int)arr[0];
            if (seatId != this.seatId)
                return;
            Vector2 ptUI = (Vector2)arr[1];
            GameObjectExtension.RunAction(gameObject,
                GAction.Sequence
                (
                    GAction.DelayTime(0.4f),
                    GAction.CallFunc(() =>
                    {
                        _FireLaser(ptUI);
                    })
                )
            );
        }

        /// <summary>
        /// arr[0] is the seat and arr[1] the gain.
        /// </summary>
        void OnEventLaserEnd(params object[] arr)
        {
            int seatId = (int)arr[0];
            int gain = (int)arr[1];
            if (seatId != this.seatId)
                return;
            _LaserOver(gain);
            if (seatId == Game.seatId)
            {
                Game.play.isSkillLaser = false;
            }
        }

        #endregion


        #region Fire Laser
        /// <summary>
        /// SignedAngle between the barrel vector (seat to fire point) and the aim vector (fire
        /// point to touch) rotates vecBody onto the aim, giving moveDir. For example, a touch
        /// straight along the barrel gives angle 0. Seats 3 and up add 180 only to the sprite
        /// angle.
        /// </summary>
        void _FireLaser(Vector2 ptUI)
        {
            int seat = Position.GetRelativeSeat(seatId);
            Vector2 ptSeat = Position.GetSeatPositionUI(seat);
            Vector2 ptFire = Position.GetFirePositionUI(seat);
            Vector2 vecDirll = ptUI - ptFire;
            Vector2 vecBody = ptFire - ptSeat;
            float angle = Vector2.SignedAngle(vecBody, vecDirll);
            Utils.Rotate(ref vecBody, Vector2.zero, Mathf.Deg2Rad * angle);
            if (seat >= 3) angle += 180;

            moveDir = vecBody.normalized;

            Vector2 vecDir3 = Vector3.Normalize(vecDirll);
            // The head starts 100 UI units ahead of the fire point along the aim.
            ptFire += vecDir3 * 100;

            // The head must exist before _CreatLaser, which copies the head's position and
            // rotation.
            transHead = Asset.LoadPrefab(transform, "effect", laserHead[skillId]).transform;
            transHead.localPosition = ptFire;
            GameObject tail = Asset.LoadPrefab(transform, "effect", laserTail[skillId]);
            if (tail != null)
            {
                tail.transform.localPosition = ptFire;
            }

            _CreatLaser();

            transHead.localEulerAngles = new Vector3(0, 0, angle);
            transBody.localEulerAngles = new Vector3(0, 0, angle);
            tail.transform.localEulerAngles = new Vector3(0, 0, angle);


            // Both ticks are set to now, so _MoveToEdgePoint, which copies nextCollideTick into
            // prevCollideTick, starts the first segment at this moment.
            prevCollideTick = nextCollideTick = Utils.Tick;

            _MoveToEdgePoint();
            Audio.PlayEffect("laser_fire");
            // The "laser" sound repeats every 0.3443 s as an endless action on this object.
            GameObjectExtension.RunAction(gameObject,
               GAction.RepeatForever(
                   GAction.Sequence(
                        GAction.CallFunc(() =>
                        {
                            Audio.PlayEffect("laser");
                        }),
                        GAction.DelayTime(0.3443f)
                   )
               )
            );
        }

        /// <summary>
        /// Casts from the head along moveDir in view space to find the edge, then converts the hit
        /// back to UI. For example, a 320-unit segment gives a body scale of 0.5. The duration
        /// comes from the design-space distance and is added to the end tick; the start point is
        /// recorded for collision.
        /// </summary>
        void _MoveToEdgePoint()
        {
            if (!transHead || !transBody)
                return;

            Vector2 ptUI = transHead.localPosition;
            prevPoint = ptUI;
            nextPoint = Position.View2UI(Position.GetCollisionEdgePosView(Position.UI2View(ptUI), moveDir));

            float width = Vector2.Distance(prevPoint, nextPoint);
            bodyNextScale = width / 640f;

            Vector2 ptDesign1 = Position.View2Design(Position.UI2View(ptUI));
            Vector2 ptDesign2 = Position.View2Design(Position.UI2View(nextPoint));
            float distance = Vector2.Distance(ptDesign1, ptDesign2);
            float duration = distance / speed;


            prevCollideTick = nextCollideTick;
            nextCollideTick = nextCollideTick + (long)duration;
            edgePoints.Add(Position.UI2View(prevPoint));
        }

        /// <summary>
        /// Snaps the head to the edge and sets the body to its full length plus 0.1. If the point
        /// is within 1 unit of a side edge, x is flipped and the angle mirrored to -angle. If it is
        /// within 1 unit of a top or bottom edge, y is flipped and 180 - angle is used; at a corner
        /// both apply.
        /// </summary>
        void _OnReachEdgePoint()
        {
            if (!transHead || !transBody)
                return;
            transHead.localPosition = nextPoint;
            transBody.localScale = new Vector3(1, bodyNextScale + 0.1f, 1);

            if (Mathf.Abs(Mathf.Abs(nextPoint.x) - Position.halfUIWidth) < 1)
            {
                moveDir.x = -moveDir.x;
                float angle = transHead.localEulerAngles.z;
                transHead.localEulerAngles = new Vector3(0, 0, -angle);
            }
            if (Mathf.Abs(Mathf.Abs(nextPoint.y) - Position.halfUIHeight) < 1)
            {
                moveDir.y = -moveDir.y;
                float angle = transHead.localEulerAngles.z;
                transHead.localEulerAngles = new Vector3(0, 0, 180 - angle);
            }

        }

        /// <summary>
        /// Each new body starts at the head with zero y scale, so it grows out from the edge point.
        /// </summary>
        void _CreatLaser()
        {
            transBody = Asset.LoadPrefab(transform, "effect", laserBody[skillId]).transform;
            transBody.localPosition = transHead.transform.localPosition;
            transBody.rotation = transHead.transform.rotation;
            transBody.localScale = new Vector3(1, 0, 1);
            laserBodies.Add(transBody.gameObject);
        }


        /// <summary>
        /// Every body shrinks to zero x scale over 0.75 s, keeping its y. After 1 s, effect sounds
        /// stop, the local seat sees BigWin with the gain, and the object removes itself.
        /// </summary>
        void _LaserOver(int gain)
        {
            foreach (var item in laserBodies)
            {
                GameObjectExtension.RunAction(item,
                GAction.ScaleTo(0.75f, 0, item.transform.localScale.y, 1)
            );
            }
            evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(10f, 0, 101);

            GameObjectExtension.RunAction(gameObject,
                    GAction.Sequence(
                        GAction.DelayTime(1f),
                        GAction.CallFunc(() =>
                        {
                            Audio.StopEffect();
                            if (seatId == Game.seatId)
                            {
                                GameEffect.inst.BigWin(gain, evtId, 0);
                            }
                        }),
                        GAction.RemoveSelf()
                    )
                );
        }

        #endregion

        #region Hit

        /// <summary>
        /// Tests the live segment from prevPoint to the head, plus each finished pair in
        /// edgePoints. collideFishes filters duplicates within and across these lists. Hits are
        /// sent to the server by the local seat and raised as a robot event for this client's
        /// robot. Clearing the list on every 60th frame lets a fish still in the beam be reported
        /// again.
        /// </summary>
        void _CheckCollision()
        {
            if (GameView.inst == null)
                return;

            List<int> collidedFishes = new List<int>();
            if (transHead)
            {
                Vector2 pt2 = Position.UI2View(transHead.transform.localPosition);
                Vector2 pt1 = Position.UI2View(prevPoint);
                collidedFishes = GameView.inst.GetFishAtLine(pt2, pt1, laserWidth);
            }
            //转弯的线条范围也要筛选
            for (int i = 1; i < edgePoints.Count; ++i)
            {
                foreach (var item in GameView.inst.GetFishAtLine(edgePoints[i], edgePoints[i - 1], laserWidth))
                {
                    collidedFishes.Add(item);
                }
            }

            foreach (int fishId in collidedFishes)
            {
                if (collideFishes.Contains(fishId))
                    continue;
                collideFishes.Add(fishId);

                if (seatId == Game.seatId)
                    NetSender.LaserHitFish(fishId);

                //机器人攻击
                if (Game.players.Get(seatId) != null && RobotModel.isMyRobot(seatId))
                {
                    EventCenter.Trigger(RobotEvent.EVT_ROBOT_LASER_HIT_FISH, skillId, fishId, seatId);
                }
            }
            if (Time.frameCount % 60 == 0)
                collideFishes.Clear();
        }

        #endregion

        /// <summary>
        /// For example, with prev 1000, next 1400 and tick 1100, p is 0.25: the head sits a quarter
        /// of the way along and the body is at a quarter of bodyNextScale. Once the head is gone,
        /// the last body keeps growing by 0.03 in y each frame.
        /// </summary>
        void Update()
        {
            if (hasEnergy)
            {
                _CheckCollision();
            }

            if (transHead == null)
            {
                if (transBody)
                {
                    transBody.localScale = transBody.localScale + new Vector3(0, 0.03f, 0) * 1f;
                }

                return;
            }

            long tick = Utils.Tick;
            if (nextCollideTick > tick)
            {
                float p = (float)(tick - prevCollideTick) / (float)(nextCollideTick - prevCollideTick);

                Vector2 currPoint = Vector2.Lerp(prevPoint, nextPoint, p);
                transHead.localPosition = currPoint;

                float col = Mathf.Lerp(0f, bodyNextScale, p);
                bodyCurrScale.y = col;
                transBody.localScale = bodyCurrScale;
            }
            else
            {
                // The bounce must run before _MoveToEdgePoint so the next segment starts at the
                // edge with the reflected direction, and before _CreatLaser so the new body copies
                // the head's new rotation.
                _OnReachEdgePoint();

                if (rebound < maxRebound)
                {
                    _MoveToEdgePoint();
                    _CreatLaser();
                    rebound = rebound + 1;
                }
                else
                {
                    edgePoints.Add(transHead.position);
                    Destroy(transHead.gameObject);
                    transHead = null;
                    return;
                }
            }


            timer = timer + Time.deltaTime;
        }
    }

}
