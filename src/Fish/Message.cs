/*
 * Turns server messages, each a command-action string plus a JSON object, into typed message
 * objects, and gives those objects helpers that read JSON fields with fallbacks. Convert is a
 * static factory that matches the action string against a fixed table and calls one subclass
 * constructor, handing it the same JObject. It returns null when nothing matches. The reader
 * methods (Bool, Int, Float, Double, Long, String, Get) are public instance methods, so any object
 * built by Convert can use them on its JObject. Apart from Get, they return the caller's default
 * only when the key is missing, and otherwise convert whatever token is present.
 */
using System;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish {
	/// <summary>
	/// Base type of every object Convert returns. It declares no fields, so the readers depend only
	/// on the JObject and key passed to each call.
	/// </summary>
	public class MsgBase
	{
		/// <summary>
		/// Reads a flag that the server may send either as a JSON boolean or as a number. A missing
		/// key gives defaultValue, which is false unless the caller passes one.
		/// </summary>
		public bool Bool(JObject jobj, string key, bool defaultValue = false)
		{
			// The indexer returns null for a missing key. Checking it first keeps GetValue and the
			// casts below from being reached with nothing to convert.
			if (jobj[key] != null) {
				JToken t = jobj.GetValue (key);
				// Integer tokens are compared with zero, so 0 gives false and 1 or 7 give true. A
				// 1/0 flag reads the same as true/false.
				if (t.Type == JTokenType.Integer) {
					return (int)t != 0;
				}
				// Any other token type goes to Newtonsoft's explicit bool conversion, which throws
				// if the token can't be converted.
				return (bool)t;
			}
			return defaultValue;
		}

		/// <summary>
		/// Reads an integer. A boolean token is not turned into 0 or 1. For example, {"n": true}
		/// read with defaultValue 5 yields 5, the same as if "n" were missing.
		/// </summary>
		public int Int(JObject jobj, string key,  int defaultValue = 0)
		{
			if (jobj [key] != null) {
				JToken t = jobj.GetValue (key);
				// Booleans are the only token type screened here. Strings, floats and the rest go
				// straight to the int cast.
				if (t.Type == JTokenType.Boolean) {
					return defaultValue;
				}
				// Newtonsoft's explicit int conversion; a token it can't convert throws instead of
				// falling back to defaultValue.
				return (int)t;
			}
			return defaultValue;
		}

		/// <summary>
		/// Reads a single-precision number with no token-type check, so every present value goes
		/// through Newtonsoft's explicit float conversion. The default is used only for a missing
		/// key.
		/// </summary>
		public float Float(JObject jobj, string key, float defaultValue = 0)
		{
			if (jobj[key] != null) 
				return (float)(float)jobj.GetValue(key);
			return defaultValue;
		}

		/// <summary>
		/// Reads a double-precision number. The fallback parameter is declared as float and is
		/// widened to double when it is returned.
		/// </summary>
		public double Double(JObject jobj, string key, float defaultValue = 0)
		{
			if (jobj[key] != null) 
				return (double)jobj.GetValue(key);
			return defaultValue;
		}

		/// <summary>
		/// Reads a 64-bit integer. Values past int's range, such as 3000000000, come back intact
		/// here but cannot be held by the int that Int returns.
		/// </summary>
		public long Long(JObject jobj, string key, long defaultValue = 0)
		{
			if (jobj[key] != null) 
				return (long)jobj.GetValue(key);
			return defaultValue;
		}

		/// <summary>
		/// Returns the token's text form. For a JSON string that is the bare text without quotes; a
		/// number such as 12 becomes "12"; an object or array becomes its JSON text. A missing key
		/// yields "" unless another default is given.
		/// </summary>
		public string String(JObject jobj, string key, string defaultValue="")
		{
			if (jobj[key] != null) 
				return jobj.GetValue(key).ToString();
			return defaultValue;
		}

		/// <summary>
		/// Fetches a nested token as a specific JToken subtype, such as JObject or JArray. It is
		/// the only reader that accepts a null jobj; that case returns null instead of throwing.
		/// </summary>
		public T Get<T>(JObject jobj, string key) where T : JToken
		{
			// Short-circuit order matters: jobj is tested before it is indexed.
			if (jobj != null && jobj[key] != null)
				return jobj.GetValue(key) as T;
			return null;
		}

		/// <summary>
		/// Maps a server action name to the message type that parses its payload. Matching is exact
		/// and case-sensitive. Several actions share one type, and only jobj reaches the
		/// constructor, so a shared type can't tell which action built it unless the JSON itself
		/// says so. Returns null for any unlisted action.
		/// </summary>
		public static MsgBase Convert(string cmdAction, JObject jobj)
		{
			// A string switch compares ordinally, so "cmTbMatch_start" and "cmtbMatch_start" are
			// different actions. A null cmdAction matches no case and ends at the final return
			// null.
			switch (cmdAction) {
			case "fire_response":
				return new MsgFireResponse (jobj);
			case "fire_broadcast":
				return new MsgFireBroadcast (jobj);
			case "catch_success":
				return new MsgCatchSuccess (jobj);
			case "catch_failed":
				return new MsgCatchFailed (jobj);
			// The focus and storm variants of the lock feature share one type per phase: use, fish
			// and release.
			case "focus_use":
			case "storm_use":
				return new MsgLockUse (jobj);
			case "focus_fish":
			case "storm_fish":
				return new MsgLockFish (jobj);
			case "focus_release":
			case "storm_release":
				return new MsgLockRelease (jobj);
			case "skill_freeze":
				return new MsgFreeze (jobj);
			case "freeze_release":
				return new MsgFreezeRelease (jobj);
			// The magicLamp action builds MsgSummon; its case label has no space after the keyword
			// but matches the same way.
			case"magicLamp":
				return new MsgSummon(jobj);
			case "laser_use":
				return new MsgLaserUse (jobj);
			case "laser_shot":
				return new MsgLaserShot (jobj);
			case "laser_penetrate":
				return new MsgLaserHit (jobj);
			case "laser_release":
				return new MsgLaserEnd (jobj);
			// The normal and "supper_" bomb variants share a type for each phase: use, shot and
			// explode.
			case "nbomb_use":
			case "supper_nbomb_use":
				return new MsgNbombBegin (jobj);
			case "nbomb_shot":
			case "supper_nbomb_shot":
				return new MsgNbombFire (jobj);
			case "nbomb_explode":
			case "supper_nbomb_explode":
				return new MsgNbombExplode (jobj);
			case "skill_return":
				return new MsgSkillReturn (jobj);
			case "unionHorn":
				return new MsgUnionHornSummon (jobj);
			case "iceDrg_piton":
				return new MsgIceDrgPiton (jobj);
			case "iceDrg_shot":
				return new MsgIceDrgShot (jobj);
			case "iceDrg_shlt":
				return new MsgIceDrgShlt (jobj);
			case "iceDrg_shltrmv":
				return new MsgIceDrgShltRmv (jobj);
			case "iceDrg_frozen":
				return new MsgIceDrgFrozen (jobj);
			case "iceDrg_thaw":
				return new MsgIceDrgthaw (jobj);
			// Dragon King actions come in two separate messages, one for the ball skill effect and
			// one for the boss end.
			case "dragonKing_ballSkillEffect":
				return new MsgDragonKingBall (jobj);
			case "dragonKing_bossEnd":
				return new MsgDragonKingEnd (jobj);
			case "smallNian_smallNianEnd":
				return new MsgSmallNianEnd (jobj);
			// The boss-related actions here (catch, warning, clear, start) each map to a distinct
			// type, unlike the shared-type groups above.
			case "catch_boss":
				return new MsgCatchBoss (jobj);
			case "round_catch_gain":
				return new MsgRoundCatchGain (jobj);
			case "fire_phoenix_dead":
				return new MsgPhoenixExplode (jobj);
			case "boss_warning":
				return new MsgBossWarning(jobj);
			case "boss_clear":
				return new MsgBossClear (jobj);
			case "boss_start":
				return new MsgBossStart (jobj);
			case "killedFishes":
				return new MsgKilledFishes (jobj);
			case "drill_get":
				return new MsgDrillGet (jobj);
			case "drill_fire":
				return new MsgDrillFire (jobj);
			case "drill_hit":
				return new MsgDrillHit (jobj);
			case "drill_over":
				return new MsgDrillOver (jobj);
			case "drill_explode":
				return new MsgDrillExplode (jobj);
			case "sbomb_get":
				return new MsgSbombGet (jobj);
			case "sbomb_burst":
				return new MsgSbombBurst (jobj);
			case "sbomb_locs":
				return new MsgSbombLoc (jobj);
			case "drammer_get":
				return new MsgHammerGet (jobj);
			case "drammer_fire":
				return new MsgHammerFire(jobj);
			case "rulaishenzhang_get":
				return new MsgRuLaiShenZhangStart(jobj);
			case "rulaishenzhang_fire":
				return new MsgRuLaiShenZhangFire(jobj);
			case "dragonplate_get":
				return new MsgDragonPlate(jobj);
			// The tide actions follow the same warning, clear and start pattern as the boss
			// actions just above, each with its own type.
			case "tide_warning":
				return new MsgTideWarning(jobj);
			case "tide_clear":
				return new MsgTideClear(jobj);
			case "tide_start":
				return new MsgTideStart(jobj);
			case "specialFish":
				return new MsgSpecialFish(jobj);
			case "user_info":
				return new MsgUserInfo(jobj);
			case "game_data":
				return new MsgGameData(jobj);
			case "module_tip_update":
				return new MsgGameNotify(jobj);
			case "module_tip_report":
				return new MsgGameNotifyReport(jobj);
			case "new_activity_update":
				return new MsgNewActivityUpdate(jobj);
			case "game_update_lottery_types":
				return new MsgLotteryTypes(jobj);
			case "room_list":
				return new MsgRoomList(jobj);
			case "game_co_lottery_pool":
				return new MsgGameCoLotteryPool(jobj);
			case "quick_start":
				return new MsgQuickStart(jobj);
			case "table_info":
				return new MsgTableInfo(jobj);
			case "game_fish_sync":
				return new MsgFishSync(jobj);
			case "sit":
				return new MsgSit(jobj);
			case "leave":
				return new MsgLeave(jobj);
			// "gchg" and "chg" below are separate actions with separate types; an exact match is
			// required, not a prefix.
			case "gchg":
				return new MsgGchg(jobj);
			case "add_group":
				return new MsgAddGroup(jobj);
			case "item_list":
				return new MsgItemList(jobj);
			case "item_fish_buy":
				return new MsgBagItemBuy(jobj);
			case "item_fish_exchange":
				return new MsgBagCardUse(jobj);
			case "chg":
				return new MsgChg(jobj);
			case "game_prod_list":
				return new MsgStoreConfigFishUpdate(jobj);
			case "store_fish_order_transaction":
				return new MsgStoreFishOrderTransaction(jobj);
			case "store_fish_buy":
				return new MsgStoreFishBuy (jobj);
			case "game_get_gift_store":
				return new MsgGiftStore (jobj);
			case "game_gift_store_free_get":
				return new MsgGiftStoreReward (jobj);
			// The game_ and table_call2_ forms of the discount-gift actions build the same two
			// types, MsgDoleUpdate and MsgDoleLottery, whichever channel sends them.
			case "game_discount_gift_bkrpt":
				return new MsgDoleUpdate (jobj);
			case "game_discount_gift_lottery":
				return new MsgDoleLottery (jobj);
			case "table_call2_discount_gift_bkrpt":
				return new MsgDoleUpdate (jobj);
			case "table_call2_discount_gift_lottery":
				return new MsgDoleLottery (jobj);
			case "game_update_wing_info":
				return new MsgUserWingInfo (jobj);
			case "game_dressWing":
				return new MsgWingDress (jobj);
			// Listing and reading mail both produce MsgMail, so that type must cope with both
			// payload shapes.
			case "message_list":
				return new MsgMail (jobj);
			case "message_read":
				return new MsgMail (jobj);
			case "message_receive":
				return new MsgMailReceive (jobj);
			case "wpForge":
				return new MsgWeaponForge (jobj);
			case "gup":
				return new MsgWeaponUpgrade (jobj);
			case "user_setSex":
				return new MsgUserSex (jobj);
			case "user_setName":
				return new MsgUserSetName (jobj);
			case "user_setPurl":
				return new MsgUserSetPurl (jobj);
			case "user_freeSetName":
				return new MsgUserFreeSetName (jobj);
			case "user_newUser3Gift":
				return new MsgGreetReward (jobj);
			case "user_newUser3GiftInfo":
				return new MsgGreetSigin (jobj);
			case "user_hallNotice":
				return new MsgLobbyNotice (jobj);
			case "fish_benefits_useup":
				return new MsgBenefitsUseUp (jobj);
			case "fish_benefits_countdown":
				return new MsgBenefitsCountDown (jobj);
			case "fish_benefits_yesterday_send":
				return new MsgBenefitsYesterday (jobj);
			case "fish_benefits_get":
				return new MsgBenefitsGet (jobj);
			case "fish_benefits_timesLeft":
				return new MsgBenefitsLeftTime (jobj);
			// "bkrpt" on its own builds MsgBankRupt, while the longer discount-gift actions
			// containing bkrpt above build MsgDoleUpdate.
			case "bkrpt":
				return new MsgBankRupt (jobj);
			case "fish_ranking":
				return new MsgLobbyRanking (jobj);
			case "friends_open":
				return new MsgFriendsOpen (jobj);
			case "friends_read_friends":
				return new MsgFriendsReadFriends (jobj);
			case "friends_read_applicants":
				return new MsgFriendsReadApplicants (jobj);
			case "game_activeGunCrg":
				return new MsgActiveGun (jobj);
			// Two action names, with and without the game_ prefix, both build MsgChangeGun.
			case "game_chgGunCrg":
			case "chgGunCrg":
				return new MsgChangeGun (jobj);
			case "month_checkin_fish_update_new":
				return new MsgSiginUpdate (jobj);
			case "prod_delivery":
				return new MsgProductDelivery (jobj);
			case "month_checkin_fish_checkin_new":
				return new MsgSigninCheckin (jobj);
			case "lottery_task":
				return new MsgLotteryTask (jobj);
			case "lvup":
				return new MsgLevelUp (jobj);
			case "friends_read_info":
				return new MsgFriendsReadInfo (jobj);
			// Every type returned here must derive from MsgBase for this method to compile,
			// including types without the Msg prefix such as WeekMemReward and MonthMemReward
			// further down.
			case "game_member_week_reward":
				return new WeekMemReward (jobj);
			case "game_member_daily_reward":
				return new MsgMonthMemReward (jobj);
			case "friends_praise":
				return new MsgFriendsPraise (jobj);
			// All four treasure-task phases (ready, start, rank, finish) share MsgTreasureTask;
			// any phase-specific handling must read the JSON itself.
			case "cmptt_task_ready":
			case "cmptt_task_start":
			case "cmptt_task_rank":
			case "cmptt_task_finish":
				return new MsgTreasureTask (jobj);
			// Every led_ variant listed, plus the bare "led" action, falls through to MsgLedData.
			// A new led_ action not in this list returns null rather than reaching it.
			case "led_prepareGrabEvlp":
			case "led_grabingEvlp":
			case "led_killboss":
			case "led_severRestart":
			case "led_killPhonefareBoss":
			case "led_phonefareBossStart":
				case "led_cmTbMatchAdvNotice":
				case "led_shuihuReward":
				case "led_chineseNewYear":
				case "led_zhounianLed":
				case "led_smallNianComing":
				case "led_fortune_king_led":
			case "led":
				return new MsgLedData (jobj);
			case "update_notify":
				return new MsgUpdateNotify (jobj);
			case "cmTbMatch_countDownStart":
				return new MsgRoomTournamentCountDownStart (jobj);
			// The t is lower-case here, unlike the other cmTbMatch_ actions. Because matching is
			// exact, this case must stay spelled the way the server sends it.
			case "cmtbMatch_info":
				return new MsgRoomMatchInfo (jobj);
			case "cmTbMatch_start":
				return new MsgRoomTournamentStart (jobj);
			case "cmTbMatch_countDownEnd":
				return new MsgRoomTournamentCountDownEnd (jobj);
			case "cmTbMatch_end":
				return new MsgRoomTournamentEnd (jobj);
			case "cmTbMatch_score":
				return new MsgRoomTournamentScore (jobj);
			case "cmTbMatch_rank":
				return new MsgRoomTournamentRank (jobj);
			case "cmTbMatch_reward":
				return new MsgRoomTournamentReward (jobj);
			// The match_ actions build the Arena types, a separate family from the cmTbMatch_
			// tournament types above.
			case "match_list":
				return new MsgArenaList (jobj);
			case "match_info":
				return new MsgArenaInfo (jobj);
			case "match_famous":
				return new MsgArenaFamous (jobj);
			case "match_info_ystd":
				return new MsgArenaYstd (jobj);
			case "match_reward_list":
				return new MsgArenaRewardList (jobj);
			case "match_reward":
				return new MsgArenaReward (jobj);
			// The mini-game actions mix naming styles: "miniGame_" for info, draw and spin, and
			// "mini_game_start" for start.
			case "miniGame_info":
				return new MsgMiniGameInfo (jobj);
			case "mini_game_start":
				return new MsgMiniGameStart (jobj);
			case "miniGame_draw":
				return new MsgMiniGameDraw (jobj);
			case "miniGame_spin":
				return new MsgMiniGameSpin (jobj);
			case "match_result":
				return new MsgArenaMatchResult (jobj);
			// The three limited-task phases share MsgArenaTlmtTask, as the treasure-task phases do
			// above.
			case "tlmt_task_ready":
			case "tlmt_task_start":
			case "tlmt_task_finish":
				return new MsgArenaTlmtTask (jobj);
			case "game_lucky_turntable_lottery":
				return new MsgLuckyTurnTable (jobj);
			// The union actions map one-to-one to their own types. The bank operations have
			// separate types for the password and no-password paths.
			case "fish_union_unionInfo":
				return new MsgUnionInfo (jobj);
			case "fish_union_chat":
				return new MsgUnionChat (jobj);
			case "fish_union_list":
				return new MsgUnionList (jobj);
			case "fish_union_apply":
				return new MsgUnionApply (jobj);
			case "fish_union_search":
				return new MsgUnionSearch (jobj);
			case "fish_union_create":
				return new MsgUnionCreate (jobj);
			case "fish_union_setUnionSignature":
				return new MsgUnionSetSignature (jobj);
			case "fish_union_unionCanApply":
				return new MsgUnionApplyData (jobj);
			case "fish_union_listUnionRoom":
				return new MsgUnionRoomList (jobj);
			case "fish_union_enterUnionRoom":
				return new MsgUnionEnterRoom (jobj);
			case "fish_union_bankInfo":
				return new MsgUnionBankInfo(jobj);
			case "fish_union_setBankPwd":
				return new MsgUnionSetBankPwd(jobj);
			case "fish_union_reSetBankPwd":
				return new MsgUnionReSetBankPwd(jobj);
			case "fish_union_verifyPwd":
				return new MsgUnionVerifyPwd(jobj);
			case "fish_union_closeBankPwd":
				return new MsgUnionClosePwd(jobj);
			case "fish_union_bankConsume":
				return new MsgUnionBankConsume(jobj);
			case "fish_union_bankConsumeWithoutPwd":
				return new MsgUnionBankConsumeNoPwd(jobj);
			case "fish_union_bankStore":
				return new MsgUnionBankStore(jobj);
			case "fish_union_bankStoreWithoutPwd":
				return new MsgUnionBankStoreNoPwd(jobj);
			case "fish_union_applyList":
				return new MsgUnionApplyList(jobj);
			case "fish_union_applyAccept":
				return new MsgUnionApplyAccept(jobj);
			case "fish_union_applyRefused":
				return new MsgUnionApplyRefuse(jobj);
			case "fish_union_unionTransfer":
				return new MsgUnionTransfer(jobj);
			case "fish_union_unionDismissed":
				return new MsgUnionDismissed(jobj);
			case "fish_union_dismiss":
				return new MsgUnionDismiss(jobj);
			case "fish_union_unionApplyAccepted":
				return new MsgUnionApplyAccepted(jobj);
			case "fish_union_quit":
				return new MsgUnionQuit(jobj);
			case "activity_fish_update":
				return new MsgActivityUpdate (jobj);
			case "table_chat":
				return new MsgTableChat(jobj);
			case "table_smile":
				return new MsgTableSmile(jobj);
			case "activity_fish_reward":
				return new MsgActivityReward (jobj);
			case "game_get_free_coin_info":
				return new MsgFreeCoinGetInfo (jobj);
			case "game_get_free_coin_rewards":
				return new MsgFreeCoinReward (jobj);
			case "game_second_anniversary_lottery_info":
				return new MsgSecondAnniversaryLotteryInfo (jobj);
			case "game_second_anniversary_lottery_reward":
				return new MsgSecondAnniversaryLotteryReward (jobj);
			case "game_second_anniversary_lottery_ranking":
				return new MsgSecondAnniversaryLotteryRanking (jobj);
			case "game_second_anniversary_buy_egg":
				return new MsgSecondAnniversaryLotteryBuyEgg (jobj);
			case "game_duanwu_active_info":
				return new MsgDuanWuActiveInfo (jobj);
			case "game_duanwu_buy_super_box":
				return new MsgDuanWuActiveBuy (jobj);
			case "game_duanwu_super_reward_list":
				return new MsgDuanWuSuperList (jobj);
			case "daily_quest_update":
				return new MsgDailyTaskUpdate (jobj);
			case "daily_quest_reward":
				return new MsgDailyTaskReward (jobj);
			case "game_duanwu_lottery":
				return new MsgDuanWuActiveLottery (jobj);
			case "game_duanwu_active_reward":
				return new MsgDuanWuActiveReward (jobj);
			case "game_grow_up_fund_list":
				return new MsgGrowUpUpdate (jobj);
			case "game_grow_up_fund_get_reward":
				return new MsgGrowUpReward (jobj);
			case "growth_gift_info":
				return new MsgGrowthGiftInfo (jobj);
			case "growth_gift_buy":
				return new MsgGrowthGiftInfoBuy (jobj);
			case "growth_gift_get":
				return new MsgGrowthGiftInfoGet (jobj);
			case "game_new_year_recharge_reward":
				return new MsgNewYearRechargeReward (jobj);
			case "game_egg_act_lottery":
				return new MsgChristmasEggLottery (jobj);
			case "game_egg_act_levelup":
				return new MsgChristmasEggLevelUp (jobj);
			case "game_egg_act_get_reward":
				return new MsgChristmasEggGetReward (jobj);
			case "game_egg_active_info":
				return new MsgChristmasEggActInfo (jobj);
			case "game_egg_active_reward":
				return new MsgChristmasLoginReward (jobj);
			case "game_egg_act_buy_yubi":
				return new MsgChristmasBuyYuBi (jobj);
			case "game_egg_act_score_rank":
				return new MsgChristmasScoreRank (jobj);
			case "bigNianInfo":
				return new MsgBigMonsterTableInfo(jobj);
			case "game_get_bigNianInfo":
				return new MsgBigMonsterInfo(jobj);
			case "game_big_nian_co_hp":
				return new MsgBigMonsterCoHp (jobj);
			// Both the end and the dead action produce MsgBigMonsterEnd.
			case "game_big_nian_end":
			case "game_big_nian_dead":
				return new MsgBigMonsterEnd(jobj);
			case "game_server_big_nian_get_reward":
				return new MsgBigMonsterGetReward(jobj);
			case "game_big_nian_lose_hp":
				return new MsgBigMonsterLoseHp (jobj);
			case "game_big_nian_near_end":
				return new MsgBigMonsterNearEnd (jobj);
			case "game_big_nian_rank_info":
				return new MsgBigMonsterRankInfo (jobj);
			case "game_big_nian_ready":
				return new MsgBigMonsterReady (jobj);
			case "game_big_nian_start":
				return new MsgBigMonsterStart(jobj);
			// The record action builds MsgAuPigBossUpdate, while start, kill reward and info build
			// the MsgPigBoss types.
			case "game_get_golden_pig_lottery_record":
				return new MsgAuPigBossUpdate (jobj);
			case "game_gold_pig_start":
				return new MsgPigBossStart (jobj);
			case "game_golden_pig_kill_reward":
				return new MsgPigBossKillReward (jobj);
			case "goldenPigInfo":
				return new MsgPigBossInfo (jobj);
			case "user_vip_privilege_tip":
				return new MsgSuperVipTip (jobj);
			case "user_get_vip_privilege":
				return new MsgSuperVipReward (jobj);
			case "friends_get_allmsg":
				return new MsgFriendsGetAllMsg(jobj);
			case "friends_notify_newmsg":
				return new MsgFriendsNotifyNewmsg(jobj);
			case "friends_send_msg":
				return new MsgFriendsSendMsg(jobj);
			// This underscore form builds the lobby match type and is distinct from
			// "cmtbMatch_info" above, which builds the room match type.
			case "cmtb_match_info":
				return new MsgLobbyMatchInfo(jobj);
			case "game_get_game_config":
				return new MsgGameConfig(jobj);
			// Like magicLamp, this label and the boss-slot one below lack a space after "case" but
			// match normally.
			case"game_batteryItemUse":
				return new MsgBatteryItemUse(jobj);
			case "game_user_laser_box":
				return new MsgUserLaserBox(jobj);
			case"game_getBossSlotLeftTimes":
				return new MsgGetBossSlotLeftTimes(jobj);
			case "game_getBossSlotRewards":
				return new MsgGetBossSlotRewards(jobj);
			// The multiple-slot reward action maps to the Ten variant, separate from the single
			// slot-reward action above it.
			case "game_getBossMutipleSlotRewards":
				return new MsgGetBossSlotTenRewards(jobj);
			case "game_mt_get_total":
				return new MsgMoneyTreeTotal(jobj);
			case "game_mt_get_pastrank":
				return new MsgMoneyTreeRank(jobj);
			case "game_mt_donate_money":
				return new MsgMoneyTreeDonateChip(jobj);
			case "game_mt_donate_material":
				return new MsgMoneyTreeDonateMaterial(jobj);
			case "game_mt_donate_material_free":
				return new MsgMoneyTreeDonateMaterialFree(jobj);
			case "game_mt_huanqu_list":
				return new MsgMoneyTreeHuanquList(jobj);
			case "game_mt_huanqu":
				return new MsgMoneyTreeHuanquReward(jobj);
			case "game_rate_praise":
				return new MsgRatePraise(jobj);
			case "vip_addChipTo":
				return new MsgVipAddChipTo(jobj);
			case "crystalResolve":
				return new MsgCrystalResolve(jobj);
			case "game_money_cat_act_info":
				return new MsgMoneyCatInfo(jobj);
			case "game_money_cat_reward_list":
				return new MsgMoneyCatRewardList(jobj);
			case "game_money_cat_lottery_list":
				return new MsgMoneyCatLotteryList(jobj);
			case "game_getGunTaskInfo":
				return new MsgFishTaskInfo(jobj);
			case "checkStartGunTask":
				return new MsgFishCanStartTask(jobj);
			case "game_refreshGunTaskInfo":
				return new MsgRefreshFishTaskInfo(jobj);
			case "game_beginNextGunTask":
				return new MsgNextFishTaskInfo(jobj);
			case "game_getGunTaskFinalReward":
				return new MsgFishTaskReward(jobj);
			case "game_enterCNYDefend":
				return new MsgNewYearBattle(jobj);
			case "game_hitNian":
				return new MsgNewYearHitNian(jobj);
			case "game_getFirecracker":
				return new MsgGetFireCracker(jobj);
			case "game_getCNYRank":
				return new MsgSeckillingRank(jobj);
			case "game_getCNYSingleDamageRank":
				return new MsgHeroRankData(jobj);
			case "card_book_send_extra_card":
				return new MsgSendCardInfo(jobj);
			case "bind_user":
				return new MsgBindUser(jobj);
			case "new_user_envelopes_info":
				return new MsgNewBieRewardInfo(jobj);
			case "game_new_user_fowfmpqft_lottery":
				return new MsgNewBieRewardLottery(jobj);
			case "game_new_user_fowfmpqft_huanqu":
				return new MsgNewBieRewardHuanqu(jobj);
			case "user_fishExCode":
				return new MsgCodeGift(jobj);
			case "menu_list":
				return new MsgMenuList(jobj);
			// Certification and phone-binding rewards share MsgCertificationReward.
			case "game_certificationReward":
			case "game_bindPhoneReward":
				return new MsgCertificationReward(jobj);
			case "game_deal_new_battery_level_up":
				return new MsgNewBattreryLevelUp(jobj);
			case "game_pop_tu_cao":
				return new MsgRatingPopup(jobj);
			case "game_tu_cao":
				return new MsgRatingResult(jobj);
			case "fortune_boss_update":
				return new MsgFortuneBoss(jobj);
			case "shenniu_boss_update":
				// Writes a Unity log line every time this action arrives, before the message is
				// built.
				Debug.Log("--------------------------------------------------------------------------------------------Messages.shenniu_update");
				return new MsgShenniu(jobj);
			case "game_attack_pirate":
				return new MsgCorsairHuntingAttack(jobj);
			case "game_get_pirate_mission":
				return new MsgCorsairMap(jobj);
			case "game_pirate_move":
				return new MsgCorsairMove(jobj);
			case "game_get_pirate_daily_reward":
				return new MsgCorsairGetDailyReward(jobj);
			case "game_notify_pirate_daily_reward":
				return new MsgCorsairNotifyDailyReward(jobj);
			case "game_notify_pirate_info":
				return new MsgCorsairNotifyItem(jobj);
			case "game_get_artifact_upgrade_conf":
				return new MsgArtifactConfig(jobj);
			case "game_get_artifact_info":
				return new MsgGetArtifactInfo(jobj);
			case "game_use_artifact":
				return new MsgArtifactUse(jobj);
			case "get_share_info_get":
				return new MsgGetShareInfo(jobj);
			case "get_share_info_share_complete_reward":
				return new MsgGetShareReward(jobj);
			case "friends_inviteReward":
				return new MsgInviteRewardInfo(jobj);
			case "game_get_magicbox_info":
				return new MsgMagicBoxInfo(jobj);
			case "game_get_magicbox_rewards":
				return new MsgMagicRewardList(jobj);
			case "game_magicbox_slot":
				return new MsgMagicSlotResult(jobj);
			case "logout":
				return new MsgLogout(jobj);
			case "game_weapon_privilege":
				return new MsgWeaponPrivilege(jobj);
			case "game_notify_monopoly_info":
				return new MsgMonopolyInfo(jobj);
			case "game_monopoly_move":
				return new MsgMonopolyMove(jobj);
			case "game_monopoly_map":
				return new MsgMonopolyMap(jobj);
			case "game_monopoly_task_notify":
				return new MsgMonopolyNotifyDailyReward(jobj);
			case "game_monopoly_task_get":
				return new MsgMonopolyGetDailyReward(jobj);
			case "game_get_achievement_info":
				return new MsgAchievementInfo(jobj);
			case "game_get_achievement_reward":
				return new MsgAchievementReward(jobj);
			case "game_get_achievement_detail":
				return new MsgAchievementUnlock(jobj);
			case "game_achievement_open":
				return new MsgAchievementOpen(jobj);
			case "game_new_year_checkin_info":
				return new MsgFestivalCheckInInfo(jobj);
			case "game_new_year_checkin_reward":
				return new MsgFestivalCheckInRewards(jobj);
			case "game_flap_your_face":
				return new MsgFlapYourFace(jobj);
			case "game_notify_peal_task_info":
				return new MsgPearlGiftTaskInfo(jobj);
			case "game_peal_present_reward":
				return new MsgPearlPresentReward(jobj);
			case "game_peal_present_open_check":
				return new MsgPearlGameShowDock(jobj);
			case "game_peal_present_discount_gift_info":
				return new MsgPearlBankruptGift(jobj);
			case "game_peal_present_free_discount_rewards":
				return new MsgPearlBankruptFreeGift(jobj);
			case "game_get_pinball_info":
				return new MsgBallinkoInfo(jobj);
			case "game_get_pinball_path":
				return new MsgBallinkoReward(jobj);
			// The v1 info request and the no-free-game refresh both yield MsgBallinkoProInfo.
			case "game_get_pinball_v1_info":
			case "game_pinball_v1_refresh_nofree_game":
				return new MsgBallinkoProInfo(jobj);
			case "game_get_pinball_v1_path":
				return new MsgBallinkoProReward(jobj);
			case "game_pinball_v1_buy_result":
				return new MsgBallinkoProBuyResult(jobj);
			case "game_u3d_prod_list":
				return new MsgNewShopList (jobj);
			// This action builds MonthMemReward, a different type from MsgMonthMemReward, which
			// the game_member_daily_reward action builds.
			case "game_update_auto_fire_end_ts":
				return new MonthMemReward (jobj);
			case "game_commit_user_guide_mission":
				return new MsgGuideStep (jobj);
			}
			// Reached for any action not listed above, so callers of Convert must handle a null
			// result.
			return null;
		}
	}
}
