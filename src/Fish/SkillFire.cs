/*
 * Drives the local player's cannon fire. A touch listener registered with TouchEngine tracks
 * press, drag and release, and Update queues a bullet for this seat in Game.bulletManager once the
 * weapon interval has passed. Holding the screen or auto mode fires with no target, while lock or
 * fury fires only at the player's locked fish. The static isHold and allowFire flags are shared by
 * all instances and reset on disable, and a fire_allow event for this seat can switch touch input
 * and firing off or back on together.
 */
using UnityEngine;

namespace Fish
{
    // 炮台开火(联网): 按住屏幕或自动/锁定/狂暴时把子弹放进发射队列, 由 GameView 发出并向服务器校验;
    // 子弹击中鱼的校验(CatchVerify)由 HandlerGame 处理
    public class SkillFire : MonoBehaviour
    {
        /// <summary>
        /// Set on press and cleared on release, on fire_allow and on disable; Update keeps firing
        /// only while it is true or a skill mode is on.
        /// </summary>
        static bool isHold = false;             //是否按住不动
        public static bool allowFire = true;    //是否可以发射子弹

        long lastCacheTime = 0;
        TouchListener listener;

        void OnEnable()
        {
            listener = new TouchListener();
            listener.onTouchBegin += OnTouchBegin;
            listener.onTouchMove += OnTouchMove;
            listener.onTouchEnd += OnTouchEnd;
            TouchEngine.Add(listener);

            EventCenter.Listen("fire_allow", OnEventFireAllow);
        }
        void OnDisable()
        {
            TouchEngine.Remove(listener);
            EventCenter.Ignore("fire_allow", OnEventFireAllow);

            // Statics outlive this component, so they are reset here so the next enable starts
            // with firing allowed and no hold.
            isHold = false;
            allowFire = true;
        }
        public bool OnTouchBegin(Vector2 ptUI)
        {
            // Touches are refused while lock or fury is active, because those modes fire from
            // Update at the locked fish.
            if (!Game.playing || Game.play.isSkillFury || Game.play.isSkillLock)
                return false;

            if (!allowFire || !Logic.CanFire())
                return false;

            Game.play.lastFirePtUI = ptUI;
            isHold = true;
            // Queues the first shot at once on press rather than waiting for the next Update.
            CacheFire(0);
            return true;
        }
        public void OnTouchMove(Vector2 ptUI)
        {
            // The position is stored even in lock mode, but the battery is only turned toward the
            // finger when not locked.
            Game.play.lastFirePtUI = ptUI;
            if (Game.play.isSkillLock)
                return;

            EventCenter.Trigger("rotate_battery", Me.userId, ptUI);
        }
        public void OnTouchEnd(Vector2 ptUI)
        {
            isHold = false;
        }
        private void OnEventFireAllow(params object[] arr)
        {
            int seatId = (int)arr[0];
            if (seatId == Game.seatId)
            {
                bool allow = (bool)arr[1];
                // Disabling the listener as well as allowFire stops both new presses and the
                // Update loop for this seat.
                listener.enable = allow;
                allowFire = allow;
                isHold = false;
            }
        }

        void Update()
        {
            if (!Game.playing || !allowFire)
                return;

            if (!isHold && !Game.play.isSkillAuto && !Game.play.isSkillLock && !Game.play.isSkillFury)
                return;

            // Rate limit in milliseconds: an interval of 0.2 s with the last queued shot at Tick
            // 10000 blocks until Tick reaches 10200.
            if (lastCacheTime + (long)(Game.players.me.curWeapon.interval * 1000) > Utils.Tick)
                return;

            if (Game.play.isSkillLock || Game.play.isSkillFury)
            {
                // With no locked fish (id 0), lock and fury queue nothing.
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

        void CacheFire(int fishId)
        {
            // A shot is queued only when this seat has no ready bullet, so lastCacheTime moves
            // only when a bullet is actually queued.
            if (Game.bulletManager.GetReadyLength(Game.seatId) == 0)
            {
                lastCacheTime = Utils.Tick;
                Game.bulletManager.Cache(Game.seatId, 0, Game.play.isSkillFury, Game.players.me.curWeapon, fishId, Vector2.zero);
            }
        }
    }
}
