/*
 * Picks the target fish in single-player mode while the lock or fury skill is on. A touch listener
 * that blocks touches from reaching the UI below is enabled only by set_lock_stat or set_fury_stat
 * for this seat. It turns a click into the fish under the point, moves the lock mark and stores
 * the id on the player through LockedFish, which fires battery_lock_fish. When the locked fish
 * dies or leaves the screen, its cached shots are dropped and the lock is cleared; auto_lock_fish
 * sets the target directly.
 */
using UnityEngine;

namespace Fish
{
    // 锁定技能
    public class SkillLockSingleMode : MonoBehaviour
    {
        /// <summary>
        /// Current target, 0 for none; it survives skill toggles, so turning lock on again
        /// re-targets the same fish until the fish is gone or this component is disabled.
        /// </summary>
        int touchFishId = 0;
        TouchListener listener;

		// NOTE: when non-zero, only the fish with this id can be locked
		public static int forceLockId = 0;

		void OnEnable()
        {
            listener = new TouchListener();
            // Clicks are ignored until a lock or fury event enables the listener.
            listener.enable = false;
            // 这个会把传给下面UI的屏蔽掉
            listener.swallow = true;
            listener.onClick += OnClick;
            TouchEngine.Add(listener);

            EventCenter.Listen("set_lock_stat", OnEventSetLock);
            EventCenter.Listen("set_fury_stat", OnEventSetFury);
            EventCenter.Listen("inner_fish_out_screen", OnEventFishDie);
            EventCenter.Listen("fish_die", OnEventFishDie);
            EventCenter.Listen("auto_lock_fish", OnEventAutoLockFish);
        }
        void OnDisable()
        {
            touchFishId = 0;
            TouchEngine.Remove(listener);
            EventCenter.Ignore("set_lock_stat", OnEventSetLock);
            EventCenter.Ignore("set_fury_stat", OnEventSetFury);
            EventCenter.Ignore("inner_fish_out_screen", OnEventFishDie);
            EventCenter.Ignore("fish_die", OnEventFishDie);
            EventCenter.Ignore("auto_lock_fish", OnEventAutoLockFish);
        }
        void OnClick(Vector2 ptUI)
        {
            // Clicks need Logic.CanFire and the static allowFire of SkillFire.
            if (!Logic.CanFire())
                return;

            // 激光和电钻不能锁定
            if (Game.play.isSkillLaser || Game.play.isSkillDrill)
            {
                return;
            }

            if (!SkillFire.allowFire)
                return;

            var ptView = Position.UI2View(ptUI);
            var lockid = GameViewSingleMode.inst.GetFishAtPosition(ptView);

			// Checked before the empty test, so with forceLockId set any click not on that fish,
			// including empty space, returns here.
			if(forceLockId!=0 && lockid!=forceLockId) {
				return;
			}
			
            // 没有选中鱼
            if (lockid == 0)
                return;

            // Clicking the fish already locked changes nothing; the second argument is true only
            // for the first lock, when no target existed.
            if (touchFishId != lockid)
            {
                GameViewSingleMode.inst.ClearFishLockMark();
                GameViewSingleMode.inst.SetFishLockMark(lockid, touchFishId == 0);
                touchFishId = lockid;

                LockedFish(touchFishId);
            }

            Debug.Log("touchFishId:" + touchFishId);
        }
        void OnEventSetLock(params object[] arr)
        {
            int seatId = (int)arr[0];
            if (seatId == Game.seatId)
            {
                bool showLock = (bool)arr[1];
                if (showLock)
                {
                    // 打开可开锁
                    listener.enable = true;
                    // With no target, SetFishLockMark is called with no arguments; with a
                    // remembered target its mark is restored and the player's lock is re-sent.
                    if (touchFishId == 0)
                    {
                        GameViewSingleMode.inst.SetFishLockMark();
                    }
                    else
                    {
                        GameViewSingleMode.inst.SetFishLockMark(touchFishId);
                        LockedFish(touchFishId);
                    }
                }
                else
                {
                    // Turning lock off leaves the listener and marks in place while fury is
                    // active, since fury also uses targeting.
                    if(!Game.play.isSkillFury)
                    {
                        listener.enable = false;
                        GameViewSingleMode.inst.ClearFishLockMark();
                    }
                }
            }
        }

        void OnEventSetFury(params object[] arr)
        {
            int seatId = (int)arr[0];
            if (seatId == Game.seatId)
            {
                bool showLock = (bool)arr[1];
                if (showLock)
                {
                    // 打开可开锁
                    listener.enable = true;
                    if (touchFishId == 0)
                    {
                        GameViewSingleMode.inst.SetFishLockMark();
                    }
                    else
                    {
                        GameViewSingleMode.inst.SetFishLockMark(touchFishId);
                        LockedFish(touchFishId);
                    }
                }
                else
                {
                    // Turning fury off disables clicks and clears marks whatever the lock state
                    // is.
                    listener.enable = false;
                    GameViewSingleMode.inst.ClearFishLockMark();
                }
            }
        }
        /// <summary>
        /// Both fish death and leaving the screen clear the lock, keyed by the fish id in arr[0].
        /// </summary>
        void OnEventFishDie(params object[] arr)
        {
            int fishId = (int)arr[0];
            if (fishId == touchFishId)
            {
                // Shots cached at this fish are removed so they are not fired at a target that is
                // gone.
                Game.bulletManager.RemoveCache(Game.seatId, fishId);
                touchFishId = 0;
                Game.players.me.lockFishId = 0;

                if (Game.play.isSkillLock || Game.play.isSkillFury)
                {
                    // While lock or fury is still on, the marks are refreshed with the removed
                    // fish id passed along.
                    GameViewSingleMode.inst.SetFishLockMark(0, false, fishId);
                }
            }
        }
        void OnEventAutoLockFish(params object[] arr)
        {
            int fishId = (int)arr[0];
            int seatId = (int)arr[1];
            GameViewSingleMode.inst.ClearFishLockMark();
            touchFishId = fishId;
            // A fish id of 0 or less clears the target and the marks without notifying the
            // battery.
            if (fishId > 0)
            {
                GameViewSingleMode.inst.SetFishLockMark(fishId, false);
                LockedFish(touchFishId);
            }
        }

        void LockedFish(int fId)
        {
            int seatId = Game.seatId;
            // Nothing is stored or sent when no player sits at this seat.
            var player = Game.players.Get(seatId);
            if (player != null)
            {
                player.lockFishId = fId;
                EventCenter.Trigger("battery_lock_fish", seatId, fId);
            }
        }
    }
}
