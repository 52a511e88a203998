/*
 * Handles the magic box, big Nian monster, recharge reward and pearl gift messages. Each handler
 * casts the message to its type, stores it on the activity's singleton (AllMagicData, NianMonster,
 * PearlGiftData) and triggers an EventCenter event so views can redraw. The Nian state goes
 * through stat 1 when ready, 2 when started and 0 when it ends or dies. A few handlers also open a
 * window or load a prefab, but only while in a table and only when none exists yet.
 */
namespace Fish
{
    // 活动(二): 魔法宝箱, 大年兽, 充值有礼
    public class HandlerActivities2
    {
        public static void Register()
        {
            NetCenter.Listen("game_get_magicbox_info", OnMagicInfo);
            NetCenter.Listen("game_get_magicbox_rewards", OnMagicRewards);
            NetCenter.Listen("game_magicbox_slot", obj => { MagicData().msgMagicSlotResult = (MsgMagicSlotResult)obj; EventCenter.Trigger("MAGIC_SLOT_RESULT"); });
            NetCenter.Listen("activity_fish_reward", OnActivityReward);
            // Only configs whose configType is "big_nian" are used. Other config types are ignored
            // by this listener.
            NetCenter.Listen("game_get_game_config", obj => { if (((MsgGameConfig)obj).configType == "big_nian") NianMonster.inst.InitNianRewards(((MsgGameConfig)obj).nianRewards); });
            NetCenter.Listen("bigNianInfo", OnBigNianInfo);
            NetCenter.Listen("game_big_nian_ready", obj => SetNian(1, ((MsgBigMonsterReady)obj).leftTs, "big_monster_ready"));
            NetCenter.Listen("game_big_nian_start", obj => SetNian(2, ((MsgBigMonsterStart)obj).leftTs, "big_monster_start", "big_monster_hp"));
            // The assignment expression stores the new hp and also passes the same value as the
            // event argument.
            NetCenter.Listen("game_big_nian_co_hp", obj => EventCenter.Trigger("big_monster_sync_hp", NianMonster.inst.bigNianHp = ((MsgBigMonsterCoHp)obj).currentHp));
            NetCenter.Listen("game_big_nian_lose_hp", OnBigNianLoseHp);
            NetCenter.Listen("game_big_nian_near_end", obj => EventCenter.Trigger("big_monster_near_end"));
            NetCenter.Listen("game_big_nian_end", OnBigNianEnd);
            // End and dead both reset the state through the same handler.
            NetCenter.Listen("game_big_nian_dead", OnBigNianEnd);
            NetCenter.Listen("game_server_big_nian_get_reward", OnBigNianReward);
            NetCenter.Listen("game_get_bigNianInfo", OnBigNianIntro);
            NetCenter.Listen("game_big_nian_rank_info", OnBigNianRankInfo);
            // The isShowDock flag set here is one of the conditions OnPearlTask checks before
            // opening the task window.
            NetCenter.Listen("game_peal_present_open_check", obj => PearlGiftData.inst.isShowDock = ((MsgPearlGameShowDock)obj).isOpen);
            NetCenter.Listen("game_notify_peal_task_info", OnPearlTask);
            NetCenter.Listen("game_peal_present_discount_gift_info", OnPearlBankruptGift);
            NetCenter.Listen("game_peal_present_free_discount_rewards", obj => { PearlGiftData.inst.msgPearlBankruptFreeGift = (MsgPearlBankruptFreeGift)obj; EventCenter.Trigger("ZHENZHU_BANKRUPT_FINISH_GIFT"); });
        }

        /// <summary>
        /// Creates AllMagicData.inst on first use and stores it, so the magic handlers never write
        /// through a null instance.
        /// </summary>
        static AllMagicData MagicData() => AllMagicData.inst ?? (AllMagicData.inst = new AllMagicData());

        // 宝箱信息: 窗口已开则刷新, 否则取奖励列表后打开窗口
        static void OnMagicInfo(object obj)
        {
            MagicData().msgMagicBoxInfo = (MsgMagicBoxInfo)obj;
            // An open window only needs a refresh. When the window is closed and the box is open,
            // the reward list reply later arrives through OnMagicRewards.
            if (UnityEngine.Object.FindObjectOfType(typeof(ActivityMagicBox)) != null)
                EventCenter.Trigger("MAGIC_BASE_INFO");
            else if (MagicData().msgMagicBoxInfo.isOpen)
                NetSender.RequestMagicRewardList();
            else
                MessageTip.Inst.Show(Config.Str("string_benlunhuodongjieshu2"), 2);
        }

        static void OnMagicRewards(object obj)
        {
            MagicData().msgMagicRewardList = (MsgMagicRewardList)obj;
            EventCenter.Trigger("MAGIC_REWARDS_LIST");
        }

        static void OnActivityReward(object obj)
        {
            var msg = (MsgActivityReward)obj;
            // A non-zero code shows a failure tip and skips the event entirely.
            if (msg.code != 0)
            {
                MessageTip.Inst.Show(Config.Str("string_lingqushibai"), 2);
                return;
            }
            var items = new System.Collections.Generic.List<MsgGiftItem>();
            // Each reward key/value pair becomes one gift item with -1 as its third argument. An
            // empty rewards map skips the reward panel, but the event still fires with the
            // activity id.
            foreach (var kv in msg.rewards)
                items.Add(new MsgGiftItem(kv.Key, kv.Value, -1));
            if (items.Count > 0)
                GameReward.Inst.ShowReward(items);
            EventCenter.Trigger("evt_activity_fish_reward", msg.activityId);
        }
    
        // 珍珠任务: 桌内且活动开启时打开任务窗口, 已开则刷新
        static void OnPearlTask(object obj)
        {
            PearlGiftData.inst.msgPearlGiftTaskInfo = (MsgPearlGiftTaskInfo)obj;
            // The window opens only when all three hold: playing, dock shown, and no window
            // present. The update event fires in every case, so a window that is already open
            // refreshes.
            if (Game.playing && PearlGiftData.inst.isShowDock && UnityEngine.Object.FindObjectOfType(typeof(ActivityPearlGiftBoxGame)) == null)
                UIPopup.Load("ui_activity_pearlgift", "activity_pearlgift_game");
            EventCenter.Trigger("ZHENZHU_UPDATE_TASK");
        }

        // 破产折扣礼包: 桌内显示倒计时按钮
        static void OnPearlBankruptGift(object obj)
        {
            PearlGiftData.inst.msgPearBankruptGift = (MsgPearlBankruptGift)obj;
            var view = UnityEngine.GameObject.Find("Canvas/View");
            // The message is stored every time. The button prefab is loaded under Canvas/View only
            // when playing, the view exists and no button is present yet, so repeated messages do
            // not stack buttons.
            if (Game.playing && view != null && UnityEngine.Object.FindObjectOfType(typeof(PearlBankruptBtn)) == null)
                Asset.LoadPrefab(view.transform, "ui_activity_pearlgift", "pearl_bankrupt_btn");
        }

        // 桌内年兽状态: 血量分三段, 总血量为各段之和
        static void OnBigNianInfo(object obj)
        {
            var msg = (MsgBigMonsterTableInfo)obj;
            var nian = NianMonster.inst;
            nian.bigNianOpen = msg.bigNianOpen;
            nian.bigNianStat = msg.bigNianStat;
            nian.bigNianLeftTs = msg.bigNianLeftTs;
            nian.bigNianVersion = msg.bigNianVersion;
            nian.bigNianHp = msg.bigNianHp;
            nian.stageHpInfo = msg.stageHpInfo;
            // The total is reset before summing. For example, stages [100, 200, 300] give a
            // totalHp of 600.
            nian.totalHp = 0;
            foreach (var hp in msg.stageHpInfo)
                nian.totalHp += hp;
            EventCenter.Trigger("big_monster_Info_ready");
        }

        /// <summary>
        /// Sets the state before triggering the events, so listeners read the new stat and
        /// countdown. Events fire in the order given, so start fires big_monster_start before
        /// big_monster_hp.
        /// </summary>
        static void SetNian(int stat, int leftTs, params string[] events)
        {
            NianMonster.inst.bigNianStat = stat;
            NianMonster.inst.bigNianLeftTs = leftTs;
            foreach (var e in events)
                EventCenter.Trigger(e);
        }

        static void OnBigNianLoseHp(object obj)
        {
            var msg = (MsgBigMonsterLoseHp)obj;
            NianMonster.inst.bigNianHp = msg.leftHp;
            EventCenter.Trigger("big_monster_update_hp", msg.fishId, msg.catchUserId, msg.lose, msg.leftHp);
            // 打中年兽的玩家: 奖励从年兽身上掉落, 自己的记入账上
            var player = Game.players == null ? null : Game.players.Get(msg.catchUserId);
            if (player == null)
                return;
            // Only the local player's catch is booked through HandlerGame.BookCatch. Other
            // players' drops are shown only, and the last argument tells listeners whether the
            // drop is the local player's.
            if (player.seatId == Game.seatId)
                HandlerGame.BookCatch(msg._rewards, 0);
            EventCenter.Trigger("big_monster_drop", CatchWay.fire, player.seatId, 0, msg.fishId, msg._rewards, player.curWeapon.weaponId, player.seatId == Game.seatId);
        }

        // 结束: 去掉标题和血条, 提示后弹出排名奖励
        static void OnBigNianEnd(object obj)
        {
            var msg = (MsgBigMonsterEnd)obj;
            NianMonster.inst.bigNianStat = 0;
            NianMonster.inst.nextTime = msg.nextTs;
            EventCenter.Trigger("big_monster_del_title");
            EventCenter.Trigger("big_monster_del_hp");
            // Tip kind 2 is used when someone made the catch (non-zero catchUserId), and 3
            // otherwise.
            EventCenter.Trigger("big_monster_tips", msg.catchUserId != 0 ? 2 : 3, msg.rankInfo, msg.mineDamage, msg.startDate, msg.endDate);
        }

        // 年兽介绍(标题上的按钮): 开放日期供历史排名翻页, 弹出介绍窗口(开始/截止时间)
        static void OnBigNianIntro(object obj)
        {
            var msg = (MsgBigMonsterInfo)obj;
            // A failed reply is dropped without a tip, and the stored dates stay as they were.
            if (msg.code != 0)
                return;
            NianMonster.inst.openDateList = msg.dayList;
            EventCenter.Trigger("big_monster_intro", msg.startDate, msg.endDate);
        }

        // 历史排名: 当日各场的排名(按场次时间), 打开或刷新历史窗口
        static void OnBigNianRankInfo(object obj)
        {
            var msg = (MsgBigMonsterRankInfo)obj;
            NianMonster.inst.bigMonsterRanks = msg.bigMonsterRanks;
            // The rank dictionary and its key list are stored together so the history view can
            // page through the sessions by key.
            NianMonster.inst.ransKeyList = msg._bigMonsterRanksKey;
            EventCenter.Trigger("big_monster_history");
        }

        static void OnBigNianReward(object obj)
        {
            var msg = (MsgBigMonsterGetReward)obj;
            // On success with an empty reward list, nothing is shown.
            if (msg.code != 0)
                MessageTip.Inst.Show(Config.Str("string_lingqushibai"), 2);
            else if (msg.rewards.Count > 0)
                GameReward.Inst.ShowReward(msg.rewards);
        }
    }
}
