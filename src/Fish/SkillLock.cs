/*
 * Lets the local player choose a lock target. A swallowing click listener, enabled only while lock
 * or fury is on for this seat, hit-tests the tapped point against the fish and asks the server to
 * lock that fish. When the locked fish dies or leaves the screen, cached bullets aimed at it are
 * dropped, the lock id is cleared and battery_unlock_fish is raised; auto_lock_fish requests a
 * lock the same way without a tap.
 */
using UnityEngine;

namespace Fish
{
    // 锁定/狂暴技能(联网): 技能开着时点中一条鱼就向服务器请求锁定; 服务器回 focus_fish/storm_fish 后炮台跟随(HandlerSkill)
    public class SkillLock : MonoBehaviour
    {
        TouchListener listener;

        void OnEnable()
        {
            listener = new TouchListener();
            // Starts disabled; set_lock_stat or set_fury_stat for this seat switches it on.
            listener.enable = false;
            listener.swallow = true;
            listener.onClick += OnClick;
            TouchEngine.Add(listener);

            EventCenter.Listen("set_lock_stat", OnEventSetLock);
            EventCenter.Listen("set_fury_stat", OnEventSetLock);
            EventCenter.Listen("inner_fish_out_screen", OnEventFishDie);
            EventCenter.Listen("fish_die", OnEventFishDie);
            EventCenter.Listen("auto_lock_fish", OnEventAutoLockFish);
        }
        void OnDisable()
        {
            TouchEngine.Remove(listener);
            EventCenter.Ignore("set_lock_stat", OnEventSetLock);
            EventCenter.Ignore("set_fury_stat", OnEventSetLock);
            EventCenter.Ignore("inner_fish_out_screen", OnEventFishDie);
            EventCenter.Ignore("fish_die", OnEventFishDie);
            EventCenter.Ignore("auto_lock_fish", OnEventAutoLockFish);
        }
        void OnClick(Vector2 ptUI)
        {
            // 激光和电钻不能锁定
            if (!Logic.CanFire() || !SkillFire.allowFire || Game.play.isSkillLaser || Game.play.isSkillDrill)
                return;
            // The UI touch point is converted to view space before the hit test; an id of 0 or
            // less means no fish was hit.
            int fishId = GameView.inst.GetFishAtPosition(Position.UI2View(ptUI));
            // Tapping the fish that is already locked sends no request.
            if (fishId > 0 && fishId != Game.players.me.lockFishId)
                NetSender.LockFish(fishId);
        }
        void OnEventSetLock(params object[] arr)
        {
            // Skill state events for other seats are ignored.
            if ((int)arr[0] != Game.seatId)
                return;
            // When the listener turns on, the current lock target is marked; when it turns off,
            // all lock marks are cleared.
            listener.enable = Game.play.isSkillLock || Game.play.isSkillFury;
            if (listener.enable)
                GameView.inst.SetFishLockMark(Game.players.me.lockFishId, false);
            else
                GameView.inst.ClearFishLockMark();
        }
        void OnEventFishDie(params object[] arr)
        {
            int fishId = (int)arr[0];
            // Fish events can arrive when the player data is not set, and only the fish this
            // player has locked matters.
            if (Game.players == null || Game.players.me == null || fishId != Game.players.me.lockFishId)
                return;
            // Drops queued bullets aimed at the dead fish before clearing the lock, so none fire
            // at a fish that is gone.
            Game.bulletManager.RemoveCache(Game.seatId, fishId);
            Game.players.me.lockFishId = 0;
            EventCenter.Trigger("battery_unlock_fish", Game.seatId);
        }
        void OnEventAutoLockFish(params object[] arr)
        {
            int fishId = (int)arr[0];
            // Requests are sent only while lock or fury is on and the id is positive.
            if (fishId > 0 && (Game.play.isSkillLock || Game.play.isSkillFury))
                NetSender.LockFish(fishId);
        }
    }
}
