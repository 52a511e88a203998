/*
 * Drives one seat's drill skill. Init flies a crab effect from the fish to the seat's cannon and
 * then allows firing. The local player fires by releasing a touch, or automatically when a
 * 33-second timer runs out, while an owned robot fires after a random delay. The "drill_fire"
 * event launches the drill, which crosses the screen in straight edge-to-edge segments timed by
 * Utils.Tick, bounces off the edges and reports each fish it touches. After "drill_over" it slows,
 * stops hitting, becomes a second bullet at the next edge and explodes inside a central box.
 * "drill_explode" then shows the gain on a turntable and credits it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class GameEffectDrill : MonoBehaviour
    {
        private int seatId;
        private int relativeSeat;
        private int drillFishId;
        private int fishResId;
        private int skillId;

        private Transform transDrill;

        private Vector2 moveDir;
        /// <summary>
        /// These ticks bound the current straight segment from prevPoint to nextPoint; Update
        /// places the drill by how far Utils.Tick has moved between them.
        /// </summary>
        private long prevCollideTick;
        private long nextCollideTick;
        /// <summary>
        /// Speed is in design-space distance per tick. It drops to 0.85 after "drill_over", and the
        /// change applies from the next segment on.
        /// </summary>
        private float speed = 1.75f;
        private Vector2 prevPoint;
        private Vector2 nextPoint;

        /// <summary>
        /// Packs the explosion box: x and y are the min and max X, z and w the min and max Y, all
        /// in UI coordinates.
        /// </summary>
        private Vector4 explodeBoundary;
        private bool readyExplode = false;

        private Vector2 screenShakeH = new Vector2(0.05f, 0f);
        private Vector2 screenShakeV = new Vector2(0f, 0.05f);

        private bool alreadyFire = false;
        private bool readyFire = false;

        private TouchListener listener;
        private GameObject gameRoot;

        /// <summary>
        /// Fish already hit; the list is cleared every 30th frame, so a fish the drill stays over
        /// can be hit again.
        /// </summary>
        private List<int> collideFishes = new List<int>();
        private bool hasEnergy = true;
        private bool showTrail = true;

        /// <summary>
        /// shootTimer counts down from 33 s. The countdown display appears once it falls to
        /// countdownTime, which is after about 1 s, and firing is forced at 0.
        /// </summary>
        private float shootTimer = 33;
        private float countdownTime = 32;

        private float timer = 0;
        private float deltaTime = 0;

        private int gain;
        private GameObject titlePanel;
        private GameObject turntableGo;
        private Animator titlePanelAni;
        private bool isRobot;
        private Text countdownText;

        private int evtId;

        public void Init(int seatId, Vector2 fishPos, int fishId, int fishResId)
        {
            this.seatId = seatId;
            // Robot status is read once here; other checks query RobotModel again.
            this.isRobot = RobotModel.isMyRobot(seatId);
            this.drillFishId = fishId;
            this.fishResId = fishResId;

            // Only the local player's seat takes touches; other seats fire through events or the
            // robot delay.
            if (seatId == Game.seatId)
            {
                InitTouchListener();
            }

            relativeSeat = Position.GetRelativeSeat(seatId);
            Vector2 toPos = Position.GetFirePositionUI(relativeSeat);

            _InitExplodeBoundary();
            _InitTitlePanel();

            GameObject go = Asset.LoadPrefab(transform, "effect", "crab_ztp");
            go.transform.localPosition = fishPos;
            // Relative seats above 2 get the crab effect turned 180 degrees, matching the
            // 180-degree sprite turn in _FireDrill.
            if (relativeSeat > 2)
            {
                go.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
            }
            // The crab waits 1.5 s, then travels to the cannon in 1.6 s while it pulses to 3x
            // scale and back over the same 1.6 s. It then enables firing, starts the robot's
            // random 2 to 6 s delay, shrinks away and is removed.
            go.RunAction(GAction.Sequence(
                GAction.DelayTime(1.5f),

                GAction.Spawn(
                    GAction.MoveTo(1.6f, toPos),
                    GAction.Sequence(GAction.ScaleTo(0.8f, 3, 3, 1), GAction.ScaleTo(0.8f, 1, 1, 1))),

                GAction.CallFunc(() =>
                {
                    readyFire = true;
                    EventCenter.Trigger("drill_set", seatId);
                    if (RobotModel.isMyRobot(seatId))
                    {
                        Invoke("DelayFire", UnityEngine.Random.Range(2f, 6f));
                    }

                    if (seatId == Game.seatId)
                    {
                        WingTip.Inst.Show("fish_text_launch");
                    }
                }),

                 GAction.ScaleTo(0.3f, 0f, 0f, 1),
                GAction.RemoveSelf()));

            // The scene root found by this name is what drillScreenShake moves.
            gameRoot = GameObject.Find("Root3D");

            InitSkillId();
        }

        private void InitSkillId()
        {
            // Fish types 1401 and 1406 map to their skill ids; any other type leaves skillId at 0.
            if (fishResId == 1401)
            {
                skillId = 5115;
            }
            else if (fishResId == 1406)
            {
                skillId = 5118;
            }
        }

        private void OnEnable()
        {
            EventCenter.Listen("drill_fire", OnEventDrillFire);
            EventCenter.Listen("drill_over", OnEventDrillOver);
            EventCenter.Listen("drill_explode", OnEventDrillExplode);
            EventCenter.Listen("player_leave", OnEventPlayerLeave);
        }

        private void OnDisable()
        {
            EventCenter.Ignore("drill_fire", OnEventDrillFire);
            EventCenter.Ignore("drill_over", OnEventDrillOver);
            EventCenter.Ignore("drill_explode", OnEventDrillExplode);
            EventCenter.Ignore("player_leave", OnEventPlayerLeave);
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

        public bool OnTouchBegin(Vector2 ptUI)
        {
            // Declines the touch until the crab has arrived and readyFire is set.
            if (!readyFire)
                return false;

            return true;
        }

        public void OnTouchMove(Vector2 ptUI)
        {
            // Dragging only aims the cannon; the shot happens on release.
            EventCenter.Trigger("rotate_battery", Me.userId, ptUI);
        }

        void DelayFire()
        {
            // Robot shots pass seatId explicitly and use a random position converted to percent
            // coordinates.
            NetSender.DrillFire(Position.Value2PercentUI(Robot.GetRandomFirePos()), drillFishId, skillId, seatId);
        }

        public void OnTouchEnd(Vector2 ptUI)
        {
            // Guards against firing twice, since the forced shot in CheckForceShoot sets the same
            // flag.
            if (alreadyFire)
                return;

            // The local event launches the drill at once, without waiting for the server; the
            // listener is removed and the countdown display, which is the parent of countdownText,
            // is destroyed.
            EventCenter.Trigger("drill_fire", Game.seatId, ptUI, drillFishId);
            NetSender.DrillFire(Position.Value2PercentUI(ptUI), drillFishId, skillId);

            TouchEngine.Remove(listener);
            alreadyFire = true;
            if (countdownText != null)
            {
                Destroy(countdownText.transform.parent.gameObject);
            }
        }

        private void OnEventDrillFire(params object[] arr)
        {
            int seatId = (int)arr[0];
            Vector2 ptUI = (Vector2)arr[1];
            int fishId = (int)arr[2];
            // Events for another seat's drill, or for another drill fish, are ignored.
            if (seatId != this.seatId || fishId != this.drillFishId)
                return;

            _FireDrill(ptUI);
            readyFire = false;
        }

        private void OnEventDrillHit(params object[] arr)
        {
            if (timer - deltaTime <= 0.05f)
            {
                deltaTime = timer;
                return;
            }

            deltaTime = timer;
        }

        private void OnEventDrillOver(params object[] arr)
        {
            int seatId = (int)arr[0];
            int fishId = (int)arr[1];
            if (seatId != this.seatId || fishId != this.drillFishId)
                return;

            // Has no effect before the drill exists. The current segment keeps its old timing, and
            // the slower speed starts when _MoveToEdgePoint computes the next segment.
            if (transDrill != null)
            {
                speed = 0.85f;
                hasEnergy = false;
            }
        }

        private void OnEventDrillExplode(params object[] arr)
        {
            int seatId = (int)arr[0];
            // Payload: index 0 is the seat, index 3 the gain and index 4 the drill fish id.
            int bulletFishId = (int)arr[4];
            if (seatId != this.seatId || bulletFishId != drillFishId)
                return;

           gain = (int)arr[3];

            if (seatId == Game.seatId)
            {
                // For the local seat, the gain is registered now and released at 8 s (1.5 + 6.5),
                // after the turntable has shown it for 6.5 s; the sequence then removes this
                // object.
                evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(10f, gain, 101);
            }

            gameObject.RunAction(GAction.Sequence(

                GAction.DelayTime(1.5f),
                GAction.CallFunc(() =>
                {
                    _TurntableEffect();
                }),

                GAction.DelayTime(6.5f),
                GAction.CallFunc(() =>
                {
                    if (seatId == Game.seatId)
                    {
                        EventCenter.Trigger(PropertyEvents.event_add_property, evtId);
                    }
                }),
                GAction.RemoveSelf()));
        }

        private void _FireDrill(Vector2 pt)
        {
            int relativeSeat = Position.GetRelativeSeat(seatId);
            GameObject go = Asset.LoadPrefab(transform, "ui_fire", "drill_bullet_1");
            transDrill = go.transform;
            transDrill.localPosition = Position.GetFirePositionUI(relativeSeat);

            Vector2 seatPos = Position.GetSeatPositionUI(relativeSeat);
            Vector2 firePos = Position.GetFirePositionUI(relativeSeat);

            // fireDir is the barrel direction (seat to muzzle) and deltaAngle is the signed angle
            // from it to the touch. Rotating fireDir by that angle points it at the touch.
            // Example: barrel (0,1) and a touch up and to the right at 45 degrees give -45,
            // turning the direction to about (0.707,0.707).
            Vector2 touchDir = pt - firePos;
            Vector2 fireDir = firePos - seatPos;
            float deltaAngle = Vector2.SignedAngle(fireDir, touchDir);

            Utils.Rotate(ref fireDir, Vector2.zero, deltaAngle * Mathf.Deg2Rad);

            // The sprite angle for relative seats 3 and up is offset by 180 degrees, while moveDir
            // stays as computed.
            if (relativeSeat >= 3)
                deltaAngle += 180;

            moveDir = fireDir.normalized;
            transDrill.localEulerAngles = new Vector3(0, 0, deltaAngle);

            // Both ticks start at now, so the first segment begins this frame.
            prevCollideTick = nextCollideTick = Utils.Tick;
            _MoveToEdgePoint();

            // The trail sound repeats every 1.373 s for as long as this bullet object exists.
            transDrill.gameObject.RunAction(GAction.RepeatForever(
                GAction.Sequence(
                    GAction.CallFunc(() => Audio.PlayEffect("boss_1401_trail")),
                    GAction.DelayTime(1.373f))));
        }

        private void _MoveToEdgePoint()
        {
            if (transDrill == null)
                return;
            Vector2 srcPoint = transDrill.localPosition;
            prevPoint = srcPoint;
            // The segment end is where a ray from the current point along moveDir meets the screen
            // edge, worked out in view space and converted back to UI.
            nextPoint = Position.View2UI(Position.GetCollisionEdgePosView(Position.UI2View(srcPoint), moveDir));

            Vector2 srcViewPoint = Position.View2Design(Position.UI2View(srcPoint));
            Vector2 dstViewPoint = Position.View2Design(Position.UI2View(nextPoint));

            // Duration is the design-space distance divided by speed, truncated to whole ticks.
            // Example: 700 units at 1.75 gives 400 ticks.
            float time = Vector2.Distance(srcViewPoint, dstViewPoint) / this.speed;

            // The new segment starts at the old segment's scheduled end, not at the current tick,
            // so a late frame does not make later segments drift.
            prevCollideTick = nextCollideTick;
            nextCollideTick = nextCollideTick + (long)time;
        }

        private void _OnReachEdgePoint()
        {
            if (transDrill == null)
                return;

            // Runs once, at the first edge after energy is lost. The direction is clamped, the
            // first bullet is swapped for drill_bullet_2, and the explosion check is armed 3.5 s
            // later.
            if (showTrail && !hasEnergy)
            {
                showTrail = false;
                _ReviseDrillAngle();
                Destroy(transDrill.gameObject);

                GameObject go = Asset.LoadPrefab(transform, "ui_fire", "drill_bullet_2");
                transDrill = go.transform;

                transDrill.gameObject.RunAction(GAction.Sequence(
                    GAction.DelayTime(3.5f),
                    GAction.CallFunc(() => readyExplode = true)));
            }

            transDrill.localPosition = nextPoint;
            // The drill is within 1 unit of the left or right edge: X is reflected, and the sprite
            // angle is mirrored only while the first bullet is shown. In a corner both this check
            // and the Y check apply.
            if (Mathf.Abs(Mathf.Abs(nextPoint.x) - Position.halfUIWidth) < 1f)
            {
                moveDir.x = -moveDir.x;
                if (showTrail)
                {
                    float currAngle = transDrill.localEulerAngles.z;
                    transDrill.localEulerAngles = new Vector3(0, 0, -currAngle);
                }
                // The shake direction follows the sign of the direction after reflection.
                drillScreenShake(Mathf.Sign(moveDir.x), screenShakeH);
            }
            if (Mathf.Abs(Mathf.Abs(nextPoint.y) - Position.halfUIHeight) < 1f)
            {
                moveDir.y = -moveDir.y;
                if (showTrail)
                {
                    float currAngle = transDrill.localEulerAngles.z;
                    transDrill.localEulerAngles = new Vector3(0, 0, 180 - currAngle);
                }
                drillScreenShake(Mathf.Sign(moveDir.y), screenShakeV);
            }
        }

        private void _InitTitlePanel()
        {
            titlePanel = Asset.LoadPrefab(transform, "effect", "drill_panel");
            if (titlePanel == null)
                return;

            Vector2 pos = Position.GetFirePositionUI(relativeSeat);
            int sign = (relativeSeat > 2 ? -1 : 1);
            // The panel sits 135 units from the muzzle: above it for relative seats up to 2, below
            // it for the others.
            pos.y += sign * 135;
            titlePanel.transform.localPosition = pos;
            titlePanelAni = titlePanel.GetComponentInChildren<Animator>();
        }

        private void _TurntableEffect()
        {
            // The title panel is replaced by the turntable, which uses the same 135-unit offset.
            if (titlePanel)
            {
                Destroy(titlePanel);
            }
            turntableGo = Asset.LoadPrefab(transform, "effect", "gold_drill_turntable");
            if (turntableGo == null)
                return;

            Vector2 vec = Position.GetFirePositionUI(relativeSeat);
            int sign = (relativeSeat > 2 ? -1 : 1);
            turntableGo.transform.localPosition = new Vector2(vec.x, vec.y + sign * 135);

            Text text = turntableGo.GetComponentInChildren<Text>();
            text.text = Utils.GetGainNumberString(gain);
            // The turntable is stored on the shared GameEffect instance so code elsewhere can
            // reach it.
            GameEffect.inst.goTurntable = turntableGo;

            if (seatId == Game.seatId)
            {
                Audio.PlayEffect("gold_turntable");
            }
        }

        void Update()
        {
            // Runs before the drill check because the forced-shot countdown runs while no drill
            // exists yet.
            CheckForceShoot();
            if (transDrill == null)
                return;

            if (readyExplode)
            {
                _CheckExplodePosition();
            }
            if (hasEnergy)
            {
                _CheckCollision();
            }

            long tick = Utils.Tick;
            if (nextCollideTick > tick)
            {
                // Fraction of the segment already elapsed. Example: prev 1000, next 1400 and tick
                // 1100 give 0.25 of the way from prevPoint to nextPoint.
                float timeForScale = (float)(tick - prevCollideTick) / (float)(nextCollideTick - prevCollideTick);
                Vector2 pt = Vector2.Lerp(prevPoint, nextPoint, timeForScale);
                transDrill.localPosition = pt;
            }
            else
            {
                // At or past the segment end, the drill snaps to the edge, bounces, and a new
                // segment is computed.
                _OnReachEdgePoint();
                _MoveToEdgePoint();
            }
            timer += Time.deltaTime;
        }

        private void CheckForceShoot()
        {
            if (seatId != Game.seatId)
                return;

            if (alreadyFire)
                return;

            shootTimer -= Time.deltaTime;

            Vector2 pos;
            // The countdown display is created lazily at the muzzle. It always exists by the time
            // the timer reaches 0, because that same frame passes this branch first.
            if (shootTimer <= countdownTime)
            {
                if (countdownText == null)
                {
                    GameObject go = Asset.LoadPrefab(transform, "effect", "drill_timer");
                    Vector2 fireVec = Position.GetFirePositionUI(relativeSeat);
                    go.transform.localPosition = new Vector2(fireVec.x, fireVec.y);
                    countdownText = go.GetComponentInChildren<Text>();
                }

                // Shows whole seconds rounded up: 31.4 shows 32 and 0.2 shows 1.
                countdownText.text = ((int)shootTimer + 1).ToString();
            }

            if (shootTimer > 0)
                return;

            // A forced shot aims at the last fire point the player used.
            pos = Game.play.lastFirePtUI;

            EventCenter.Trigger("drill_fire", Game.seatId, pos, drillFishId);
            NetSender.DrillFire(Position.Value2PercentUI(pos), drillFishId, skillId);

            TouchEngine.Remove(listener);
            alreadyFire = true;
            Destroy(countdownText.transform.parent.gameObject);
        }

        private void OnEventPlayerLeave(params object[] arr)
        {
            // Index 1 of this event's payload is the seat that left; the whole effect is removed
            // with it.
            int seatId = (int)arr[1];
            if (seatId != this.seatId)
                return;

            Destroy(gameObject);
        }

        private void _CheckExplodePosition()
        {
            // Both bounds checks are inclusive; outside the box the drill keeps bouncing until a
            // later frame finds it inside.
            if (transDrill.localPosition.x < explodeBoundary.x || transDrill.localPosition.x > explodeBoundary.y)
                return;

            if (transDrill.localPosition.y < explodeBoundary.z || transDrill.localPosition.y > explodeBoundary.w)
                return;

            _drillExplodeEffect();
        }

        private void _CheckCollision()
        {
            // Looks up the fish at the drill's world position; a result of 0 or less means no
            // fish.
            int fishId = GameView.inst.GetFishAtPosition(transDrill.position);
            if (fishId > 0 && !collideFishes.Contains(fishId))
            {
                collideFishes.Add(fishId);

                GameObject collideEffect = Asset.LoadPrefab(transform, "effect", "drill_bullet_2_explode");
                collideEffect.transform.position = transDrill.position;
                collideEffect.transform.rotation = transDrill.rotation;
                Destroy(collideEffect, 1.5f);

                // The local player's hit is sent without a seat; a hit from the player's own robot
                // passes seatId explicitly.
                if (seatId == Game.seatId)
                {
                    NetSender.DrillHit(fishId, drillFishId, skillId);
                }

                var players = Game.players.Get(seatId);

                if (RobotModel.isMyRobot(seatId))
                {
                    NetSender.DrillHit(fishId, drillFishId, skillId, seatId);
                }
            }
            if (Time.frameCount % 30 == 0)
            {
                collideFishes.Clear();
            }
        }

        private void _drillTrailExplode()
        {
            // Spawns the hit effect only on every 6th frame.
            if (Time.frameCount % 6 == 0)
            {
                GameObject collideEffect = Asset.LoadPrefab(transform, "effect", "drill_bullet_2_explode");
                collideEffect.transform.position = transDrill.position;
                collideEffect.transform.rotation = transDrill.rotation;
                Destroy(collideEffect, 1.5f);
            }
        }

        private void _drillExplodeEffect()
        {
            // Cleared first so Update cannot start a second explosion.
            readyExplode = false;
            GameObject particle = Asset.LoadPrefab(transform, "effect", "fish_explode_custom");
            // The UI position is captured before Destroy for the delayed fish calculation. Unity
            // destroys objects at the end of the frame, so transDrill.position is still readable
            // below, and afterwards transDrill compares equal to null, which stops Update.
            Vector2 drillPos = transDrill.localPosition;
            Destroy(transDrill.gameObject);

            particle.transform.position = transDrill.position;
            // The screen shakes at once, the fish are collected 0.5 s later, and the particle is
            // removed 2 s after that.
            particle.RunAction(GAction.Sequence(
                GAction.CallFunc(() => GameEffect.inst.ScreenShake_2()),
                GAction.DelayTime(0.5f),
                GAction.CallFunc(() => _CalcExploedFish(drillPos)),
                GAction.DelayTime(2f),
                GAction.RemoveSelf()));
        }

        private void _CalcExploedFish(Vector2 pos)
        {
            // Skipped if the player has already left the table; only the owner's client or the
            // owner of the robot reports the explosion.
            if (Game.players.Get(seatId) == null)
                return;

            if (seatId != Game.seatId && !RobotModel.isMyRobot(seatId))
                return;

            Vector2 posView = Position.UI2View(pos);

            // The range query runs in view space, while the position is sent to the server as a UI
            // percentage.
            List<int> result = GameView.inst.GetFishesInRangeEvenly(posView, 6f, 1.5f);

            pos = Position.Value2PercentUI(pos);
            NetSender.DrillExplode(result, pos, drillFishId, skillId, seatId);
        }

        private void _InitExplodeBoundary()
        {
            Vector2 posA = Position.Percent2ValueUI(-0.2f, -0.2f);
            Vector2 posB = Position.Percent2ValueUI(0.2f, 0.2f);

            // Min and max keep the box valid whichever way the percent-to-UI conversion orients
            // each axis.
            explodeBoundary.x = Mathf.Min(posA.x, posB.x);
            explodeBoundary.y = Mathf.Max(posA.x, posB.x);
            explodeBoundary.z = Mathf.Min(posA.y, posB.y);
            explodeBoundary.w = Mathf.Max(posA.y, posB.y);
        }

        private void _ReviseDrillAngle()
        {
            float absX = Mathf.Abs(moveDir.x);
            float absY = Mathf.Abs(moveDir.y);

            // Limits each direction component's size. X is held between 0.5 and 0.865; a Y below
            // 0.5 becomes 0.7 and a Y above 0.865 is capped at 0.865. The vector is not
            // renormalized. Example: (0.95, 0.31) becomes (0.865, 0.7). Each check uses the
            // original size, and Mathf.Sign treats 0 as positive.
            if (absX < 0.5f)
            {
                moveDir.x = 0.5f * Mathf.Sign(moveDir.x);
            }
            if (absX > 0.865f)
            {
                moveDir.x = 0.865f * Mathf.Sign(moveDir.x);
            }

            if (absY < 0.5f)
            {
                moveDir.y = 0.7f * Mathf.Sign(moveDir.y);
            }
            if (absY > 0.865f)
            {
                moveDir.y = 0.865f * Mathf.Sign(moveDir.y);
            }
        }

        private void drillScreenShake(float sign, Vector2 delta)
        {
            Audio.PlayEffect("boss_1401_edge");
            // The root moves 0.06 s against the bounce and 0.06 s back, so its net position does
            // not change.
            gameRoot.RunAction(GAction.Sequence(
                GAction.MoveBy(0.06f, -1 * sign * delta).Ease(EaseType.ExpoOut),
                GAction.MoveBy(0.06f, sign * delta).Ease(EaseType.ExpoOut)
                ));
        }
    }
}
