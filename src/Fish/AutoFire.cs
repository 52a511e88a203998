/*
 * Holds auto-fire settings on one shared instance: fire, lock and fury switches, the targeting
 * mode and remaining lock and fury counts. StopAutoFire resets them, and CheckAutoFire calls it
 * and fires a hide event once all three switches are off.
 */
using UnityEngine;

namespace Fish
{
    public class AutoFire
    {
        public enum AutoMode
        {
            AILock,       // 自定义鱼类型
            GoldFishFirst,//金币鱼优先
            BossFirst,//BOSS优先
        }
        public static AutoFire inst = new AutoFire();


        /// <summary>
        /// 自动倒计时
        /// </summary>
        public long leftTime;

        public bool isAutoFire = false;
        public bool isAutoLock = false;
        public bool isAutoFury = false;
        public AutoMode autoMode = AutoMode.AILock;

        /// <summary>
        /// Recreates the instance if inst has been set to null. inst is public and can be
        /// reassigned.
        /// </summary>
        public static AutoFire Inst
        {
            get
            {
                if (inst == null) inst = new AutoFire();
                return inst;
            }
        }

        public int defaultLock = 10;
        public int defaultFury = 10;

        public int autoLockNum = 10;
        public int autoFuryNum = 10;

        /// <summary>
        /// Flags are reset through the static inst while the counts are set on this object; both
        /// are the same object when called through Inst. isRetNum true zeroes both counts, and
        /// false restores the defaults, 10 each.
        /// </summary>
        public void StopAutoFire(bool isRetNum = true)
        {
            inst.isAutoFire = false;
            inst.isAutoLock = false;
            inst.isAutoFury = false;
            inst.autoMode = AutoMode.AILock;
            if (Game.play != null)
            {
                Game.play.isSkillAuto = false;
            }

            if (isRetNum)
            {
                autoLockNum = 0;
                autoFuryNum = 0;
            }
            else
            {
                autoLockNum = defaultLock;
                autoFuryNum = defaultFury;
            }
        }

        /// <summary>
        /// Uses StopAutoFire's default, so both counts drop to 0 before "on_show_auto_fire" is
        /// raised with false.
        /// </summary>
        public void CheckAutoFire()
        {
            if (!isAutoFire && !isAutoLock && !isAutoFury)
            {
                StopAutoFire();
                EventCenter.Trigger("on_show_auto_fire",false);
            }
        }

    }
}
