namespace Fish
{
    // 活动(二): 魔法宝箱, 充值有礼
    public class HandlerActivities2
    {
        public static void Register()
        {
            NetCenter.Listen("game_get_magicbox_info", OnMagicInfo);
            NetCenter.Listen("game_get_magicbox_rewards", OnMagicRewards);
            NetCenter.Listen("game_magicbox_slot", obj => { MagicData().msgMagicSlotResult = (MsgMagicSlotResult)obj; EventCenter.Trigger("MAGIC_SLOT_RESULT"); });
            NetCenter.Listen("activity_fish_reward", OnActivityReward);
        }

        static AllMagicData MagicData() => AllMagicData.inst ?? (AllMagicData.inst = new AllMagicData());

        // 宝箱信息: 窗口已开则刷新, 否则取奖励列表后打开窗口
        static void OnMagicInfo(object obj)
        {
            MagicData().msgMagicBoxInfo = (MsgMagicBoxInfo)obj;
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
            if (msg.code != 0)
            {
                MessageTip.Inst.Show(Config.Str("string_lingqushibai"), 2);
                return;
            }
            var items = new System.Collections.Generic.List<MsgGiftItem>();
            foreach (var kv in msg.rewards)
                items.Add(new MsgGiftItem(kv.Key, kv.Value, -1));
            if (items.Count > 0)
                GameReward.Inst.ShowReward(items);
            EventCenter.Trigger("evt_activity_fish_reward", msg.activityId);
        }
    }
}
