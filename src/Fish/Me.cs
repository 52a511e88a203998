/*
 * Static profile of the logged-in user: identity, currencies, VIP and membership, level and
 * weapon, and various display flags. SetUserInfo fills it from the user info message, SetGameData
 * adds per-game data, and ChangeData applies partial updates. ForceLogout wipes login state both
 * in memory and in PlayerPrefs. Gold, diamond, conch and medal are private and are read through
 * the Handler getters.
 */
using UnityEngine;

namespace Fish
{
	public class Me
	{
		public static bool verified = false;
		public static string verifyEvent = "";
		public static int authenLimit = 0;
		public static int authenAge = 0;

		public static long userId = 0;
		public static long mobile = 0;
		public static string name = "";
		public static string createTime = "";
		/// <summary>
		/// The currencies change only through SetUserInfo, ChangeData and SetGold.
		/// </summary>
		private static long gold;
		private static long diamond;
		private static int conch;
		private static int medal = 0;
		public static int sex = 0;
		public static int charm = 0;
		public static string headUrl = "";

		public static int vipExpCurrent = 0;
		public static int vipExpNext = 0;
		public static string vipName = "";
		public static int vipExp = 0;
		public static int vipLevel = 0;
	    public static int super_vip = -1;//如果是超级vip，表示1号佬 2号佬

		public static bool isWeekMember = false;
		public static int weekMemRemainDays = 0;
		public static bool weekMemCanCheckin = false;
		public static bool weekMemIsDiscount = false;

		public static bool isMonthMember = false;
		public static int monthMemRemainDays = 0;
		public static bool monthMemCanCheckin = false;

		public static long auto_fire_end_ts = 0;

		public static int exp = 0;
		public static int level = 1;
		public static int weaponId = 2101;

		//激光限时抢购
		public static bool laserSaleStatus = false;
		public static bool isShowSkillUseDiamond = true;
	    public static bool isShowCorsirPanel = true;
	    public static bool isShowMonopolyPanel = true;
		public static bool isNewLevel;

		public static long newExp = 0L;
	    public static long newTotalExp = 0L;
		public static int newLevel = 0;

		public static MsgGameData.GData.HighVipBack highVipBack = null;
		public static int furyLevel = 1;
		public static bool showChat = false;
		public static string communicate;

		public static void SetUserInfo(MsgUserInfo userInfo)
		{
			userId = userInfo.userId;
			name = userInfo.udata.name;
			gold = userInfo.udata.chip;
			diamond = userInfo.udata.diamond;
			sex = userInfo.udata.sex;
			// medal is filled from the coupon field.
			medal = userInfo.udata.coupon;
			charm = userInfo.udata.charm;
			headUrl = userInfo.udata.purl;
			conch = userInfo.udata.conch;
			super_vip = userInfo.udata.super_vip;

			var vipInfo = userInfo.udata.vipInfo;
			vipExpCurrent = vipInfo.expCurrent;
			vipExpNext = vipInfo.expNext;
	        vipName = vipInfo.name;
			vipExp = vipInfo.exp;
			vipLevel = vipInfo.level;

			// Only the monthly membership is filled from memberInfo; the weekly fields are not
			// touched here.
			var memInfo = userInfo.udata.memberInfo;
			isMonthMember = memInfo.isMember;
			monthMemRemainDays = memInfo.remainDays;
			monthMemCanCheckin = memInfo.canCheckin;

		}

		public static void SetGameData(MsgGameData msg)
		{
			// Game data for id 28 carries level, weapon and fire data, and id 9999 carries the
			// menu text. Other ids are ignored.
			if(msg.gameId == 28)
	        {
				highVipBack = msg.gdata.highVipBack;

				exp = msg.gdata.exp;
				level = msg.gdata.level;
				// weaponId is taken from the gunLevel field.
				weaponId = msg.gdata.gunLevel;
				EventCenter.Trigger("evt_get_hall_gamedata_sucess");
				auto_fire_end_ts = msg.gdata.auto_fire_end_ts;

				showChat = msg.gdata.show_chat != 0;
			}
	        else if(msg.gameId == 9999)
	        {
				if(Global.disableCSGroup)
	            {
					// When Global.disableCSGroup is set, a fixed substring is cut from the
					// communicate text; otherwise the text is kept whole.
					communicate = msg.gdata.menuWords.communicate.Replace("客服QQ：10000001\n官方Q群：10000002","");
				}
				else
	            {
					communicate = msg.gdata.menuWords.communicate;
				}
			}
	    }

		public static void ChangeData(MsgChg chg)
		{
			// Updates for other users are ignored. In each part, -1 means unchanged, so only the
			// fields that were sent are overwritten.
			if (chg.userId == Me.userId)
			{
				if (chg.ud != null)
				{
					if (chg.ud.diamond != -1)
					{
						diamond = chg.ud.diamond;
					}

					if (chg.ud.chip != -1)
					{
						gold = chg.ud.chip;
					}

					if (chg.ud.coupon != -1)
					{
						medal = chg.ud.coupon;
					}

					if (chg.ud.charm != -1)
					{
						charm = chg.ud.charm;
					}

					if (chg.ud.conch != -1)
					{
						conch = chg.ud.conch;
					}
				}

				if (chg.gd != null)
				{
					if (chg.gd.exp != -1)
					{
						exp = chg.gd.exp;
					}

					if (chg.gd.level != -1)
					{
						level = chg.gd.level;
					}
	            }
	        }
	    }

		/// <summary>
		/// Unlike ChangeData, this raises text_gold_info_chg after setting gold.
		/// </summary>
		public static void SetGold(long totalGold)
		{
			gold = totalGold;
			EventCenter.Trigger("text_gold_info_chg");
		}

		public static double GetDoubleGold()
	    {
			return gold;
	    }

		public static long HandlerGetGold()
		{
			return Me.gold;
		}

		public static long HandlerGetDiamond()
		{
			return Me.diamond;
		}

		public static int HandlerGetConch()
		{
			return Me.conch;
		}

		public static int HandlerGetMedal()
		{
			return Me.medal;
		}

		/// <summary>
		/// Clears the in-memory login identity and the Global tokens, then removes the saved login
		/// keys.
		/// </summary>
		public static void ForceLogout()
	    {
			Me.userId = 0;
			Me.mobile = 0;
			Me.authenLimit = 0;
			Global.jwttoken = "";
			Global.authorCode = "";
			Global.token = "";
			Global.userList = null;

			Me.ClearLoginInfo();
		}

		public static void ClearLoginInfo()
	    {
			PlayerPrefs.DeleteKey("last_login_type");
			PlayerPrefs.DeleteKey("login_userId");
			PlayerPrefs.DeleteKey("login_token");
			PlayerPrefs.DeleteKey("login_authorCode");
			PlayerPrefs.DeleteKey("login_userList");
		    PlayerPrefs.DeleteKey("mobile");
		    // The flag is set before PlayerPrefs.Save writes all of these changes out.
		    PlayerPrefs.SetInt("disable_auto_login",1);
			PlayerPrefs.Save();
		}

		/// <summary>
		/// 返回服务器获取到的捕鱼版本号
		/// </summary>
		public static double HandlerGetDisplayVersion()
	    {
			// Every "v" is removed before parsing, e.g. "v1.5" gives 1.5. What remains must be a
			// single number, or double.Parse throws.
			return double.Parse(Global.displayVersion.Replace("v",""));
	    }
	}
}
