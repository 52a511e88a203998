namespace Fish
{
    // 活动与Boss: 金猪, 财神, 神牛, 大富翁, 弹珠
    public class HandlerActivity
    {
        public static void Register()
        {
            NetCenter.Listen("goldenPigInfo", obj => GoldenPig.inst.OnGoldPigInfo((MsgPigBossInfo)obj));
            NetCenter.Listen("game_gold_pig_start", OnGoldPigStart);
            NetCenter.Listen("game_golden_pig_kill_reward", obj => GoldenPig.inst.OnGoldPigSlot((MsgPigBossKillReward)obj));
            NetCenter.Listen("game_co_lottery_pool", OnGoldPigPool);
            NetCenter.Listen("game_get_golden_pig_lottery_record", obj => EventCenter.Trigger("golden_pig_record", obj));
            NetCenter.Listen("fortune_boss_update", OnFortuneBoss);
            NetCenter.Listen("shenniu_boss_update", OnShenniu);
            NetCenter.Listen("game_weapon_privilege", obj => EventCenter.Trigger("weapon_privilege", obj));
            NetCenter.Listen("game_notify_monopoly_info", obj => EventCenter.Trigger("evt_monopoly_info", obj));
            NetCenter.Listen("game_monopoly_map", obj => EventCenter.Trigger("evt_monopoly_map", obj));
            NetCenter.Listen("game_monopoly_move", obj => EventCenter.Trigger("evt_monopoly_spin_end", obj));
            NetCenter.Listen("game_get_pinball_path", obj => EventCenter.Trigger("evt_ballinko_start", obj));
            NetCenter.Listen("game_get_pinball_v1_path", obj => EventCenter.Trigger("evt_ballinko_start", obj));
        }

        static void OnGoldPigStart(object obj)
        {
            GoldenPig.inst.OnGoldPigStart((MsgPigBossStart)obj);
            EventCenter.Trigger("game_pig_ready");
        }

        static void OnGoldPigPool(object obj)
        {
            GoldenPig.inst.OnGoldPigLotteryPool((MsgGameCoLotteryPool)obj);
            EventCenter.Trigger("pig_lottery_pool");
        }

        static void OnFortuneBoss(object obj)
        {
            var msg = (MsgFortuneBoss)obj;
            Handler.inst.goldOfWealthLevel = msg.level;
            Handler.inst.goldOfWealthValue = msg.value;
            EventCenter.Trigger("god_of_wealth_up", msg.level, msg.value, msg.maxValue);
        }

        static void OnShenniu(object obj)
        {
            var msg = (MsgShenniu)obj;
            Handler.inst.shenniuValue = msg.value;
            EventCenter.Trigger("boss_shenniu_update", msg.value, msg.maxValue);
        }
    }
}
