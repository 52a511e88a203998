/*
 * Drives one computer-controlled seat at a fishing table. Fire starts a per-frame Update timer
 * that, within gold and weapon limits, picks a random aim point or a target fish and asks the
 * server to verify a shot; after the given interval OnCancelFire ends the run through FireStop.
 * Bullet hits, laser hits, fish deaths, lock toggles and drill pickups reach the robot through
 * EventCenter and NetCenter handlers that Init registers and Destroy removes. Verify ids come from
 * idAllocator and are freed when a hit is reported. Update and OnEventFireVeriry act only on the
 * client whose user is hostUserId.
 */
using Fish;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    public class Robot
    {
        private bool isFiring;
        /// <summary>
        /// Utils.Tick of the last accepted shot request; Update compares it with the weapon
        /// interval to throttle firing.
        /// </summary>
        private long lastCacheTime;
        private long robotId;
        /// <summary>
        /// Aim mode read by Update: 0 fires at the random firePos, 1 locks onto a fish, 2 locks and
        /// passes the fury flag.
        /// </summary>
        private int fireType;
        public long hostUserId;
        public int seatId;
        /// <summary>
        /// 0 means no fish is locked; cleared by FireStop, by unlocking and by the locked fish's
        /// death.
        /// </summary>
        private int curLockFishId;
        /// <summary>
        /// 0 forces GetRandomFirePosWithRandomTime to pick a new point on its next call.
        /// </summary>
        private long lastGetPosTime;
        private Vector2 firePos;
        /// <summary>
        /// Hands out the verifyId sent with each fire request; ids are freed one by one on hits and
        /// all reset by FireStop.
        /// </summary>
        private IDAllocator idAllocator = new IDAllocator(1, 80);
        private static long isTest;
        private int drillFishId;

        public Robot(long id, int sid)
        {
            this.robotId = id;
            this.seatId = sid;
            isTest = robotId;
            // The handlers stay registered until Destroy runs, even across FireStop.
            Init();
        }

        private void Init()
        {
            EventCenter.Listen("inner_bullet_hit_fish", OnEventBulletHitFish);
            EventCenter.Listen(RobotEvent.EVT_ROBOT_FIRE_VERIFY, OnEventFireVeriry);
            EventCenter.Listen(RobotEvent.EVT_ROBOT_LASER_HIT_FISH, onEvntLaserHit);
            NetCenter.Listen("drill_get", OnMsgDrillGet);
            EventCenter.Listen("set_lock_stat", OnEventSetLock);
            EventCenter.Listen("fish_die", OnEventFishDie);
        }

        /// <summary>
        /// Unsubscribes every handler Init added; its only caller here is OnEventSetLock when the
        /// robot's player can no longer be found.
        /// </summary>
        private void Destroy()
        {
            EventCenter.Ignore("inner_bullet_hit_fish", OnEventBulletHitFish);
            EventCenter.Ignore(RobotEvent.EVT_ROBOT_FIRE_VERIFY, OnEventFireVeriry);
            EventCenter.Ignore(RobotEvent.EVT_ROBOT_LASER_HIT_FISH, onEvntLaserHit);
            EventCenter.Ignore("set_lock_stat", OnEventSetLock);
            NetCenter.Ignore("drill_get", OnMsgDrillGet);
            EventCenter.Ignore("fish_die", OnEventFishDie);
        }

        private void OnEventFishDie(params object[] arr)
        {
            int id = (int)arr[0];

            // Only the fish this robot has locked matters: bullets cached for this seat are
            // removed and the lock cleared, so the next lock-mode Update picks a new target.
            if (id == curLockFishId)
            {
                Game.bulletManager.RemoveCache(seatId, id); //删除缓冲子弹
                curLockFishId = 0;
            }
        }

        private void OnEventSetLock(params object[] arr)
        {
            int sid = (int)arr[0];

            // arr[0] is a seat id and arr[1] the lock flag; events for other seats are ignored.
            if (seatId != sid)
            {
                return;
            }

            bool isLock = (bool)arr[1];

            if (isLock)
            {
                // Locking picks a target at once and switches Update to lock mode.
                curLockFishId = FindLockFishId();
                fireType = 1;
            }
            else
            {
                curLockFishId = 0;

                PlayerInfo player = Game.players.Get(robotId);
                // A missing player means the robot is gone, so it unsubscribes all handlers
                // instead of clearing the lock.
                if (player == null)
                {
                    Destroy();
                    return;
                }

                player.lockFishId = 0;
                fireType = 0;
            }
        }

        //钻头获得取消自动射击
        private void OnMsgDrillGet(object obj)
        {
            MsgDrillGet msg = (MsgDrillGet)obj;

            if (msg.seatId != seatId)
            {
                return;
            }

            // A drill pickup for this seat ends the auto-fire run.
            FireStop();
        }

        private bool isMyRobot(long userId)
        {
            // True only when the id is this robot's and the local user is the robot's host.
            if (userId != robotId)
            {
                return false;
            }

            if (hostUserId != Me.userId)
            {
                return false;
            }

            return true;
        }

        public void OnEventFireVeriry(params object[] arr)
        {
            long rid = (long)arr[0];
            int verifyId = (int)arr[1];
            Vector2 pos = (Vector2)arr[2];

            PlayerInfo player = Game.players.Get(rid);

            if (!isMyRobot(rid))
            {
                return;
            }

            // Converts the aim point to percentage-of-UI coordinates, the form every fire-verify
            // and skill request here sends.
            Vector2 position = Position.Value2PercentUI(pos);

            NetCenter.FireVerify(Me.userId, Game.tableId, player.seatId, player.curWeapon.weaponId, position.x, position.y, verifyId);
        }

        //技能
        public void UseSkill(int skillType)
        {
            // Ids 5106 to 5109 all use the laser request and 5110 the bomb request; any other id
            // does nothing.
            switch (skillType)
            {
                case 5106:
                case 5107:
                case 5108:
                case 5109:
                    UseLaser(skillType);
                    break;
                case 5110:
                    {
                        UseNbomb(skillType);
                        break;
                    }
                default:
                    break;
            }
        }

        private void UseNbomb(int skillId)
        {
            // Reuses the cached random aim point unless its random lifetime has run out, so the
            // skill lands on the same point blind fire uses.
            firePos = GetRandomFirePosWithRandomTime();
            Vector2 position = Position.Value2PercentUI(firePos);

            JArray jloc = new JArray();
            jloc.Add(position.x);
            jloc.Add(position.y);

            NetSender.JObjectWrapper jobj = new NetSender.JObjectWrapper("table_call", "skill");
            jobj.SetParam("userId", Me.userId);
            jobj.SetParam("gameId", Global.fishGameId);
            jobj.SetParam("clientId", Global.clientId);
            jobj.SetParam("roomId", Game.roomId);
            jobj.SetParam("tableId", Game.tableId);
            jobj.SetParam("seatId", seatId);

            jobj.SetParam("subAction", "shot");

            jobj.SetParam("skillId", skillId);
            jobj.SetParam("loc", jloc);

            NetCenter.Send(jobj.jobj);
        }

        /// <summary>
        /// Builds the same request as UseNbomb; the two differ only by the skillId the caller
        /// passes.
        /// </summary>
        private void UseLaser(int skillId)
        {
            firePos = GetRandomFirePosWithRandomTime();
            Vector2 position = Position.Value2PercentUI(firePos);

            JArray jloc = new JArray();
            jloc.Add(position.x);
            jloc.Add(position.y);

            NetSender.JObjectWrapper jobj = new NetSender.JObjectWrapper("table_call", "skill");
            jobj.SetParam("userId", Me.userId);
            jobj.SetParam("gameId", Global.fishGameId);
            jobj.SetParam("clientId", Global.clientId);
            jobj.SetParam("roomId", Game.roomId);
            jobj.SetParam("tableId", Game.tableId);
            jobj.SetParam("seatId", seatId);

            jobj.SetParam("subAction", "shot");

            jobj.SetParam("skillId", skillId);
            jobj.SetParam("loc", jloc);

            NetCenter.Send(jobj.jobj);
        }

        /// <summary>
        /// Ends an auto-fire run: cancels the stop timer and the per-frame Update, releases the
        /// lock, tells the battery to unlock, forces a fresh aim point next run and resets all
        /// verify ids.
        /// </summary>
        public void FireStop()
        {
            Timers.inst.Remove(OnCancelFire);
            curLockFishId = 0;

            EventCenter.Trigger("battery_unlock_fish", seatId);
            lastGetPosTime = 0;
            idAllocator.Reset();
            Timers.inst.Remove(Update);
        }

        //激光击中鱼了
        private void onEvntLaserHit(params object[] arr)
        {
            int skillId = (int)arr[0];
            int bHitFishId = (int)arr[1];
            int bSeatId = (int)arr[2];

            // Laser hits on other seats are ignored.
            if (bSeatId != seatId)
            {
                return;
            }
            NetSender.JObjectWrapper jobj = new NetSender.JObjectWrapper("table_call", "skill");
            jobj.SetParam("userId", Me.userId);
            jobj.SetParam("gameId", Global.fishGameId);
            jobj.SetParam("clientId", Global.clientId);
            jobj.SetParam("roomId", Game.roomId);
            jobj.SetParam("tableId", Game.tableId);
            jobj.SetParam("seatId", seatId);

            // One penetrate request is sent per hit event, carrying the fish that was touched.
            jobj.SetParam("subAction", "penetrate");

            jobj.SetParam("skillId", skillId);

            jobj.SetParam("fId", bHitFishId);

            NetCenter.Send(jobj.jobj);
        }

        //子弹击中鱼了，发包
        private void OnEventBulletHitFish(params object[] arr)
        {
            // The shooter id arrives as an int and is compared with the long robotId below.
            int bRobotId = (int)arr[0];
            int bVerifyId = (int)arr[1];
            int bHitIndex = (int)arr[2];
            Vector2 bHitPos = (Vector2)arr[3];

            if (Game.players == null)
            {
                return;
            }

            PlayerInfo player = Game.players.Get(bRobotId);
            if (player == null)
            {
                return;
            }

            if (player.userId != robotId)
            {
                return;
            }

            // The verify id returns to the allocator before the catch request, so later shots can
            // reuse it.
            idAllocator.Free(bVerifyId);

            //发送子弹击中鱼的包...........
            Game.bulletManager.RemoveFired(bRobotId, bVerifyId);

            NetCenter.CatchVerify(Me.userId, Game.tableId, bRobotId, bVerifyId, player.curWeapon.weaponId, bHitIndex, bHitPos.x, bHitPos.y);
        }

        public void Fire(int type, int interval)
        {
            // Update runs on a period of about 1/60 second; -1 is passed as its repeat argument.
            Timers.inst.Add(0.016666668f, -1, Update);
            this.fireType = type;
            // Removing the old stop timer first means a repeated Fire call restarts the countdown
            // from the new interval.
            Timers.inst.Remove(OnCancelFire);
            Timers.inst.Add(interval, 0, OnCancelFire);
        }

        private void OnCancelFire(object obj)
        {
            FireStop();
        }

        private Vector2 GetRandomFirePosWithRandomTime()
        {
            // A fresh lifetime is drawn on every call: if the point is 5000 ticks old, it changes
            // only when this draw is below 5.0 seconds.
            float timer = Random.Range(3.5f, 13);
            if (lastGetPosTime == 0 || (Utils.Tick - lastGetPosTime > (timer * 1000)))
            {
                this.firePos = GetRandomFirePos();
                lastGetPosTime = Utils.Tick;
            }
            return this.firePos;
        }

        public static Vector2 GetRandomFirePos()
        {
            // Keeps shots in the middle of the screen: with a halfUIWidth of 640, x falls between
            // -480 and 480; y uses four fifths of the half height.
            return new Vector2
            {
                x = Random.Range(-Position.halfUIWidth * 3 / 4, Position.halfUIWidth * 3 / 4),
                y = Random.Range(-Position.halfUIHeight * 4 / 5, Position.halfUIHeight * 4 / 5)
            };
        }

        private void Update(object obj)
        {
            // Only the host client fires for the robot; other clients see its bullets through the
            // server.
            if (!isMyRobot(robotId))
            {
                return;
            }

            if (!Game.playing)
            {
                return;
            }

            PlayerInfo player = Game.players.Get(robotId);

            // If the robot's player has left, the whole run stops rather than skipping frames.
            if (player == null)
            {
                FireStop();
                return;
            }

            // Too little gold or a weapon above the allowed maximum skips this frame but keeps the
            // run alive.
            if (player.gold < player.curWeapon.costGold)
            {
                return;
            }

            if (player.curWeapon.weaponId > player.maxWeapon.weaponId)
            {
                return;
            }

            // Refreshes firePos when its lifetime has run out, in every mode.
            this.GetRandomFirePosWithRandomTime();
            // 涡轮加速
            double interval = Wing.inst.speedUp ? 0.1667 : player.curWeapon.interval;
            // Throttle by weapon interval: at 0.3 s a new request waits 300 ticks after
            // lastCacheTime; turbo cuts this to 166.
            if ((this.lastCacheTime + (long)(interval * 1000)) > Utils.Tick)
            {
                return;
            }

            // Lock modes re-run FindLockFishId every accepted frame and copy the result to the
            // player for display.
            switch (fireType)
            {
                //向量射击
                case 0:
                    CacheFire(0, firePos: firePos); //0向量，盲打
                    break;

                //自动锁定
                case 1:
                    curLockFishId = FindLockFishId();
                    player.lockFishId = curLockFishId;
                    CacheFire(curLockFishId, firePos: GameView.inst.GetFishPosUI(curLockFishId));
                    break;

                //狂暴模式
                case 2:
                    curLockFishId = FindLockFishId();
                    player.lockFishId = curLockFishId;
                    CacheFire(curLockFishId, firePos: GameView.inst.GetFishPosUI(curLockFishId), true);
                    break;
            }
        }

        /// <summary>
        /// Requests one shot for the seat if the bullet queues have room; the actual bullet appears
        /// only after the server verifies it.
        /// </summary>
        private void CacheFire(int fishId, Vector2 firePos = default(Vector2), bool isFury = false)
        {
            PlayerInfo player = Game.players.Get(robotId);

            int readyLength = Game.bulletManager.GetReadyLength(player.seatId);
            int fireLength = Game.bulletManager.GetFireLength(player.seatId);

            // A positive fish id overrides the given point with that fish's current screen
            // position.
            if (fishId > 0)
            {
                firePos = GameView.inst.GetFishPosUI(fishId);
            }

            // Ready plus fired bullets must stay below 10: 6 ready and 4 fired gives 10, so the
            // seat's queue is reset and no request is sent this frame.
            if ((readyLength + fireLength) < 10)  //准备队列，发射队列判断
            {
                // lastCacheTime only moves when a request is sent, so a full queue lets the next
                // frame try again at once.
                lastCacheTime = Utils.Tick;
                Vector2 position = Position.Value2PercentUI(firePos);
                int verifyId = idAllocator.Alloc();

                //发送开火验证
                NetCenter.FireVerify(Me.userId, Game.tableId, player.seatId, player.curWeapon.weaponId, position.x, position.y, verifyId);
            }
            else
            {
                Game.bulletManager.Reset(seatId);
            }
        }

        //寻找能锁的鱼
        private int FindLockFishId(bool isSkillFury = false)
        {
            // Any failure while scanning the screen gives 0, which the callers treat as no lock.
            try
            {
                if (!Game.playing)
                {
                    return 0;
                }

                List<FishNode> fishNodesInScreen = GameView.inst.GetFishesInScreen();
                List<int> fish_ids = new List<int>(); //屏幕中所有鱼ids,用于查看curLockFishId是否已经在屏幕中
                List<int> fish_resIds = new List<int>();
                List<int> fish_scores = new List<int>();
                foreach (FishNode node in fishNodesInScreen)
                {
                    fish_ids.Add(node.fishId);
                    fish_resIds.Add(node.fishResId);
                    fish_scores.Add(Config.GetFish(node.fishResId).score);
                }

                // A locked fish still on screen is kept, and no new lock message is sent.
                if (fish_ids.Contains(curLockFishId))
                {
                    return curLockFishId;
                }

                //找到分数最大的鱼id
                int lockFishId = 0;
                // Starting at -1 lets a fish with score 0 win; on equal scores the first fish in
                // screen order is kept.
                int max = -1;
                for (int i = 0, count = fish_resIds.Count; i < count; i++)
                {
                    int score = fish_scores[i];
                    if (score > max)
                    {
                        max = score;
                        lockFishId = fish_ids[i];
                    }
                }

                // Sent whenever a new pick is made, including 0 when no fish is on screen.
                SendLockFishMsg(lockFishId, isSkillFury);

                return lockFishId;
            }
            catch (System.Exception)
            {
                return 0;
            }
        }

        private void SendLockFishMsg(int fishId, bool isSkillFury = false)
        {
            NetSender.JObjectWrapper jobj = new NetSender.JObjectWrapper("table_call", "skill");
            jobj.SetParam("userId", Me.userId);
            jobj.SetParam("gameId", Global.fishGameId);
            jobj.SetParam("clientId", Global.clientId);
            jobj.SetParam("roomId", Game.roomId);
            jobj.SetParam("tableId", Game.tableId);
            jobj.SetParam("seatId", seatId);

            jobj.SetParam("subAction", "fish");
            // The fury flag chooses between the two lock skill ids; FindLockFishId's callers here
            // never set it, so 5101 is sent.
            jobj.SetParam("skillId", isSkillFury ? 5104 : 5101);

            jobj.SetParam("fId", fishId);

            NetCenter.Send(jobj.jobj);
        }
    }
}
