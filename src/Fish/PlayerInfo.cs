/*
 * Describes one seated player and their weapons. WeaponInfo reads a weapon's multiple, cost and
 * cooldown from Config, and when an unlock entry exists, also the next weapon with its unlock
 * cost, award and multiple. PlayerInfo is built from a table player entry and later updated by
 * ChangeData, which raises events for gold and diamond changes.
 */
using System.Collections.Generic;

namespace Fish
{
    public class PlayerInfo
	{
		public class WeaponInfo
		{
			public static int minWeaponId = 2101;
			public static int maxWeaponId = 2149;
    public int weaponId = 2101;
			public int multiple = 1;
			public int costGold = 1;
			public float interval = 0.25f;
			public int unlock_weaponId = 2101;
			public int unlock_multiple = 2;
			public int unlock_spendDmd = 2;
			public int unlock_recvGold = 100;

			public WeaponInfo(int weaponId)
			{
				this.weaponId = weaponId;
				Change(weaponId);
			}

			public void Change(int weaponId)
			{
				// The weapon config is used without a null check, so weaponId must exist in
				// Config.
				var config = Config.GetWeapon(weaponId);
				this.weaponId = weaponId;
				multiple = config.multiple;
				costGold = config.weaponCost;
				interval = config.cooldown;
				var configUnlock = Config.GetWeaponUnlock(weaponId);
				if (configUnlock != null)
				{
					unlock_weaponId = configUnlock.nextWeaponId;
					unlock_spendDmd = configUnlock.unlockCost;
					unlock_recvGold = configUnlock.unlockAward;
					// If the next weapon has no config, unlock_multiple keeps its previous value.
					var config_2 = Config.GetWeapon(unlock_weaponId);
					if (config_2 != null)
					{
						unlock_multiple = config_2.multiple;
					}
				}
				else
				{
					// With no unlock entry, all four unlock fields are set to 0.
					unlock_weaponId = 0;
					unlock_multiple = 0;
					unlock_spendDmd = 0;
					unlock_recvGold = 0;
				}
			}
		}

		public long userId;
		public string name;
		public long gold;
		public long diamond;
		public int seatId;
		public int level;
		public int charm;
		public string purl;
		public int sex;
		public int vipLv;
        public int leftBullet;
        public int score;
		public List<int> dailyTask;

        public int cannonId;
        public WeaponInfo curWeapon;
		public WeaponInfo maxWeapon;
		public int lockFishId;
		public bool isFury;
		public int laserSkillId;
		public bool isDrill;
		public int dressWing;

		public MsgTableInfo.Player.WingInfo wingInfo;
		public Dictionary<string, int> rareGunDict;
		public bool isRobot;
		public PlayerInfo()
        {
            
        }

		public PlayerInfo(MsgTableInfo.Player info)
		{
			userId = info.uid;
			name = info.nm;
			gold = info.chip;
			diamond = info.dmd;
			seatId = info.sid;
			level = info.uLv;
			charm = info.charm;
			purl = info.purl;
			sex = info.sex;
			vipLv = info.vipLv;
			cannonId = info.crgId;
			// curWeapon comes from gLvNow and maxWeapon from gLv.
			curWeapon = new WeaponInfo(info.gLvNow);
			maxWeapon = new WeaponInfo(info.gLv);
			// -1 in the message means the value was not sent, and leftBullet and score then stay
			// 0.
			if (info.leftBullet != -1)
			{
				leftBullet = info.leftBullet;
			}
			if (info.score != -1)
			{
				score = info.score;
			}
			// A non-empty list replaces dailyTask; an empty one leaves it null.
			if (info.dailyTask.Count > 0)
			{
				dailyTask = info.dailyTask;
			}
			dressWing = info.dressWing;
			wingInfo = info.wingInfo;
			rareGunDict = info.rareGunDict;
		}

		public void ChangeData(MsgChg.Ud userdata)
		{
			// -1 means unchanged. Gold and diamond changes raise events with the user id and the
			// new value; charm changes raise none.
			if (userdata.chip != -1)
			{
				gold = userdata.chip;
				EventCenter.Trigger("gold_info_change", userId, gold);
			}
			if (userdata.diamond != -1)
			{
				diamond = userdata.diamond;
				EventCenter.Trigger("diamond_info_change", userId, diamond);
			}
			if (userdata.charm != -1)
            {
				charm = userdata.charm;
            }
		}
	}
}
