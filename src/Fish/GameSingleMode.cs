/*
 * Local setup for the offline guide table. Init puts the guide's static flags back to their
 * starting values and syncs player data. The other two methods build the fish manager for the
 * guide track and a one-entry player list from the local player's data.
 */
using System.Collections.Generic;

namespace Fish
{
    // 单机(新手引导)模式的牌桌数据: 不连服务器, 由本地生成鱼群和玩家
    public class GameSingleMode
    {
        public const string GUIDE_TRACK = "group_guide";

        // 引导中打死鱼时是否掉落钻石
        public static bool dropDiamond = false;

        public static void Init()
        {
            // These statics outlive a play, so resetting them here makes a repeat of the guide
            // start from the same state.
            dropDiamond = false;
            SkillFireSingleMode.allowFire = true;
            SkillFireSingleMode.goldFishDie = false;
            SkillFireSingleMode.HammerFishDie = false;
            SkillFireSingleMode.bossDie = false;
            SkillLockSingleMode.forceLockId = 0;
            GuideSingleModeManager.isRobotFire = false;
            HandlerPlayerProperty.inst.SyncUserData();
        }

        // 引导鱼线从鱼id 1开始: 1 金币鱼, 2 锤子鱼, 3 BOSS
        public static FishManagerSingleMode InitFishManagerSingleMode()
        {
            var fishManager = new FishManagerSingleMode();
            // Caches the guide track starting at fish id 1, with a start time one unit past the
            // current server elapse value, an empty list and 0.0.
            fishManager.Cache(GUIDE_TRACK, 1, (int)Utils.GetServerTimeElapse(0.0) + 1, new List<int>(), 0.0);
            return fishManager;
        }

        public static Players InitPlayer()
        {
            var me = new PlayerInfo();
            me.userId = Me.userId;
            me.seatId = Game.seatId;
            me.name = Me.name;
            me.gold = HandlerPlayerProperty.inst.gold;
            me.diamond = HandlerPlayerProperty.inst.diamond;
            me.level = Me.level;
            me.charm = Me.charm;
            me.purl = Me.headUrl;
            me.sex = Me.sex;
            me.vipLv = Me.vipLevel;
            me.cannonId = Weapon.inst.gunCrgId;
            // The current and maximum weapons are both built from the same weapon id.
            me.curWeapon = new PlayerInfo.WeaponInfo(Me.weaponId);
            me.maxWeapon = new PlayerInfo.WeaponInfo(Me.weaponId);
            // These are set to empty collections rather than left null.
            me.dailyTask = new List<int>();
            me.rareGunDict = new Dictionary<string, int>();
            return new Players(new PlayerInfo[] { me });
        }
    }
}
