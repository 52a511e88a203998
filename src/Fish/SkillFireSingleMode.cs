/*
 * Drives the local player's cannon in single-player mode. A touch starts holding and queues one
 * shot through bulletManager; Update then queues further shots, at most one per 166 ticks, while
 * held or while auto, lock or fury is active. When this seat's bullet hits a fish, GetFireResult
 * rolls the kill locally, GetCoinCount sizes the coin drop, and the result is sent as
 * catch_success and shown through GameViewSingleMode. The static flags are shared across instances
 * and can be set from outside.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    // 炮台
    public class SkillFireSingleMode : MonoBehaviour
    {
        /// <summary>
        /// Static, so the static OnTouchEnd can clear it from code with no instance at hand.
        /// </summary>
        static bool isHold = false;             //是否按住不动
        public static bool allowFire = true;    //是否可以发射子弹
        public static bool goldFishDie = false;
        public static bool HammerFishDie = false;
        public static bool bossDie = false;

        /// <summary>
        /// Utils.Tick of the last queued shot; Update compares it against Tick plus 166 to space
        /// shots.
        /// </summary>
        long lastCacheTime = 0;// NOTE: fix skill & manual dual shooting
        TouchListener listener;
        /// <summary>
        /// Each enable builds a new listener and subscribes; OnDisable undoes both.
        /// </summary>
        void OnEnable()
        {
            listener = new TouchListener();
            listener.onTouchBegin += OnTouchBegin;
            listener.onTouchMove += OnTouchMove;
            listener.onTouchEnd += OnTouchEnd;
            TouchEngine.Add(listener);

            EventCenter.Listen("inner_bullet_hit_fish", OnEventBulletHitFish);
            EventCenter.Listen("fire_allow", OnEventFireAllow);
        }
        void OnDisable()
        {
            TouchEngine.Remove(listener);
            EventCenter.Ignore("inner_bullet_hit_fish", OnEventBulletHitFish);
            EventCenter.Ignore("fire_allow", OnEventFireAllow);

            // Reset so a later enable does not start with firing blocked by an earlier fire_allow.
            allowFire = true;
        }
        public bool OnTouchBegin(Vector2 ptUI)
        {
            // Under fury or lock a touch does not fire; Update handles firing for those skills.
            if (Game.play == null || Game.play.isSkillFury || Game.play.isSkillLock)
                return false;

            if (!allowFire)
                return false;

            Game.play.lastFirePtUI = ptUI;
            isHold = true;
            // The first shot is queued at once instead of waiting for the next Update.
            CacheFire(0);
            Debug.Log("CacheFire(0)");
            return true;
        }
        public void OnTouchMove(Vector2 ptUI)
        {
            // The aim point is kept even under lock, but the battery rotation event is skipped
            // while lock is on.
            Game.play.lastFirePtUI = ptUI;
            if (Game.play.isSkillLock)
                return;

            EventCenter.Trigger("rotate_battery", Me.userId, ptUI);
        }
        public void OnTouchEnd(Vector2 ptUI)
        {
            isHold = false;
        }
        public static void OnTouchEnd()
        {
            isHold = false;
        }

        // 子弹击中鱼
        private void OnEventBulletHitFish(params object[] arr)
        {
            // Argument order is seat, bullet sequence, fish id, hit point.
            int seatId = (int)arr[0];
            int bulletSeq = (int)arr[1];
            int fishId = (int)arr[2];
            Vector2 hitPt = (Vector2)arr[3];

            // 自己，且权威返回显示发射炮弹的结果
            if (seatId == Game.seatId)
            {
                // The fired bullet record is removed before the roll, so a miss still clears it.
                Game.bulletManager.RemoveFired(seatId, bulletSeq);

                bool evt = GetFireResult(fishId); //本地和服务端公式统一
                if (!evt)
                {
                    return;
                }

                List<MsgCommonItem> dropItems = new List<MsgCommonItem>();

                // A coin entry is always added; a diamond entry is added on about half the hits
                // when dropDiamond is set, with a count of 1 or 2 because the int Random.Range
                // excludes its maximum.
                var coin = new MsgCommonItem();
                coin.itemId = 1;
                coin.itemCount = GetCoinCount(fishId);
                dropItems.Add(coin);

                if (GameSingleMode.dropDiamond && Random.Range(0f, 1f) > 0.5f)
                {
                    var diamond = new MsgCommonItem();
                    diamond.itemId = 2;
                    diamond.itemCount = Random.Range(1, 3);
                    dropItems.Add(diamond);
                }

                // The trailing true and 0 are passed with the current weapon id to catch_success
                // listeners.
                EventCenter.Trigger("catch_success", CatchWay.fire, seatId, bulletSeq, fishId, dropItems, Game.players.me.curWeapon.weaponId, true, 0);

                // 鱼死，看服务端消息在显示鱼死
                if (GameViewSingleMode.inst != null)
                {
                    GameViewSingleMode.inst.FishDie(fishId, (int)CatchWay.fire, Game.seatId, dropItems, hitPt.x, hitPt.y);
                }
            }
        }
        private void OnEventFireAllow(params object[] arr)
        {
            int seatId = (int)arr[0];
            if (seatId == Game.seatId)
            {
                bool allow = (bool)arr[1];
                listener.enable = allow;
                allowFire = allow;
                isHold = false;
            }
        }


        void Update()
        {
            // Firing needs a running game, permission, and either a held touch or an active auto,
            // lock or fury skill.
            if (!Game.playing) return;
            if (!allowFire) return;

            if (!isHold && !Game.play.isSkillAuto && !Game.play.isSkillLock && !Game.play.isSkillFury)
                return;

            // 0.1667 seconds becomes (long)166.7 = 166 when added to lastCacheTime.
            double timeCost = 0.1667;
            if (lastCacheTime + (long)(timeCost * 1000) > Utils.Tick)
                return;

            // Under lock a shot is queued only when a fish is locked, and it is aimed at that fish
            // id; otherwise fish id 0 is used.
            if (Game.play.isSkillLock)
            {
                if (Game.players.me.lockFishId > 0)
                {
                    CacheFire(Game.players.me.lockFishId);
                }
            }
            else
            {
                CacheFire(0);
            }
        }


        /// <summary>
        /// A shot is queued only when this seat has none ready, so at most one waits at a time;
        /// lastCacheTime moves only when a shot is queued.
        /// </summary>
        void CacheFire(int fishId)
        {
            if (Game.bulletManager.GetReadyLength(Game.seatId) == 0)
            {
                lastCacheTime = Utils.Tick;
                Game.bulletManager.Cache(Game.seatId, 0, false, Game.players.me.curWeapon, fishId, new Vector2(0f, 0f));
            }
        }

        bool GetFireResult(int fishId)
        {
            // Fish ids 1, 2 and 3 are decided only by the static flags goldFishDie, HammerFishDie
            // and bossDie, with no roll.
            if(fishId == 1)
            {
                if (goldFishDie)
                {
                    return true;
                }
                return false;
            }
            else if (fishId == 2)
            {
                if (HammerFishDie)
                {
                    return true;
                }
                return false;
            }
            else if (fishId == 3)
            {
                if (bossDie)
                {
                    return true;
                }
                return false;
            }

            var fish = GameViewSingleMode.inst.GetFishByFishId(fishId);
            if (fish == null) return false;
            var fishCfg = Config.GetFish(fish.fishResId);
            if (fishCfg == null)
            {
                return false;
            }

            int fishScore = fishCfg.score;
            // Kill chance is 1 / score with a 10% floor: score 4 gives 0.25, score 50 gives 0.02
            // raised to 0.1.
            float k = 1f / fishScore;
            float rand = Random.Range(0f, 1f);

            if (k < 0.1f) // 鱼越小几率越大，但是至少10%几率能打死
            {
                k = 0.1f;
            }

            if (rand < k)  //打死鱼
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Coins equal the weapon's costGold times the fish score, such as 10 × 4 = 40, or a flat
        /// 100 when the fish or its config is not found.
        /// </summary>
        int GetCoinCount(int fishId)
        {
            var fish = GameViewSingleMode.inst.GetFishByFishId(fishId);
            if (fish == null) return 100;
            var fishCfg = Config.GetFish(fish.fishResId);
            if (fishCfg == null) return 100;
            int fishScore = fishCfg.score;
            return Game.players.me.curWeapon.costGold * fishScore;
        }
    }
}
