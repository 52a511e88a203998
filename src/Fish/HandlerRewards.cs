/*
 * Fills reward data from server replies: daily quests with their active-value boxes, festival
 * check-in, and online gifts. The quest update rebuilds the task list from local quest config and
 * recomputes box states through SetBoxes. A box-claim reply runs SetBoxes again. Festival info is
 * kept in a static field, and a successful claim updates it locally before the info event fires
 * again. Online-gift messages go straight to OnlineGiftModel.
 */
using System;
using System.Collections.Generic;

namespace Fish
{
    // 任务与奖励: 每日任务(活跃宝箱, 幸运宝箱), 节日签到, 在线有礼
    public class HandlerRewards
    {
        /// <summary>
        /// Holds the last check-in info. A successful claim changes it locally.
        /// </summary>
        public static MsgFestivalCheckInInfo festivalInfo;

        public static void Register()
        {
            NetCenter.Listen("daily_quest_update", OnDailyQuestUpdate);
            NetCenter.Listen("daily_quest_reward", OnDailyQuestReward);
            NetCenter.Listen("game_new_year_checkin_info", OnFestivalInfo);
            NetCenter.Listen("game_new_year_checkin_reward", OnFestivalReward);
            NetCenter.Listen("game_user_online_data", OnlineGiftModel.inst.HandleOnlineGiftMessage);
            NetCenter.Listen("game_new_user_get_online_gift_reward", OnlineGiftModel.inst.HandleOnlineGiftMessage);
        }

        static void OnDailyQuestUpdate(object obj)
        {
            var msg = (MsgDailyTaskUpdate)obj;
            var data = ActivityDailyTask.inst;
            data.activeValue = msg.totalValue;
            // Items are cleared and rebuilt on every update.
            data.items.Clear();
            foreach (var it in msg.list)
            {
                int id;
                // Ids that fail to parse, or have no quest config, are skipped.
                var quest = int.TryParse(it.Id, out id) ? Config.GetDailyQuest(id) : null;
                if (quest == null)
                    continue;
                // Example: progress 7 with goal 5 stores currVal 5, and finish is true.
                data.items.Add(new ActivityDailyTask.Item
                {
                    id = id, icon = quest.quest_icon, task = Config.Str(quest.quest_description),
                    currVal = Math.Min(it.v, quest.quest_goal), goalVal = quest.quest_goal,
                    reward = quest.quest_activevalue, finish = it.v >= quest.quest_goal,
                });
            }
            SetBoxes(msg.gotReward);
            EventCenter.Trigger("evt_daily_task_show_mainview");
        }

        // 宝箱状态: 0 未达成, 1 可领取, 2 已领取 (gotReward 是已领取的宝箱等级 1..5)
        static void SetBoxes(List<int> gotReward)
        {
            var data = ActivityDailyTask.inst;
            // Box i covers level i+1 and runs over the existing status slots. Example: active
            // value 60, box 2 needing 50 and not yet claimed gives 1. A box with no config stays 0
            // unless claimed.
            for (int i = 0; i < data.rewardStatue.Count; i++)
            {
                var reward = Config.GetDailyQuestReward(i + 1);
                data.rewardStatue[i] = gotReward.Contains(i + 1) ? 2 : reward != null && data.activeValue >= reward.active_value ? 1 : 0;
            }
        }

        static void OnDailyQuestReward(object obj)
        {
            var msg = (MsgDailyTaskReward)obj;
            // A non-zero reason shows the already-claimed tip and changes nothing.
            if (msg.reason != 0)
            {
                MessageTip.Inst.Show(Config.Str("string_yilingqu"));
                return;
            }
            // Box states are recomputed from the reply's claimed list.
            ActivityDailyTask.inst.gifts = msg.gifts;
            SetBoxes(msg.gotReward);
            if (msg.rewardLevel == 5) // 抽中格子 position_id 即 ct_dailyquest_lucky 的 id (1..8), LoopFlash 从第 1 格转到它
                EventCenter.Trigger("evt_daily_box_bigreward", msg.position_id);
            else
                EventCenter.Trigger("evt_daily_task_box_getreward");
        }

        static void OnFestivalInfo(object obj)
        {
            festivalInfo = (MsgFestivalCheckInInfo)obj;
            EventCenter.Trigger("evt_festival_checkin_info");
        }

        static void OnFestivalReward(object obj)
        {
            var msg = (MsgFestivalCheckInRewards)obj;
            if (msg.code != 0)
            {
                MessageTip.Inst.Show(Config.Str("string_yilingqu"));
                return;
            }
            var items = new List<MsgGiftItem>();
            // Each reward pair becomes one gift item.
            foreach (var pair in msg.rewards)
                items.Add(new MsgGiftItem(pair.Key, pair.Value));
            // Marks the current day claimed and advances the check-in id, so the re-raised info
            // event shows the claim without a new request.
            if (festivalInfo != null)
            {
                festivalInfo.festivalInfo.has_got = 1;
                festivalInfo.festivalInfo.checkIn_id++;
            }
            GameReward.Inst.ShowReward(items);
            EventCenter.Trigger("evt_festival_checkin_info");
        }
    }
}
