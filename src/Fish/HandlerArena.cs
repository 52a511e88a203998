/*
 * Handles the arena messages. The room list is stored silently, while the info and reward list are
 * stored and announced by events. A successful claim shows the reward and requests the list again,
 * whose reply comes back through match_reward_list.
 */
namespace Fish
{
    // 竞技场(大奖赛): 比赛列表, 今日比赛信息, 奖励列表, 领奖
    public class HandlerArena
    {
        public static void Register()
        {
            // The room list is stored without an event, so views read it the next time they draw.
            NetCenter.Listen("match_list", obj => Arena.inst.matchList = ((MsgArenaList)obj).rooms);
            NetCenter.Listen("match_info", obj => { Arena.inst.arenaInfo = (MsgArenaInfo)obj; EventCenter.Trigger("recv_arena_info"); });
            NetCenter.Listen("match_reward_list", obj => { Arena.inst.matchRewardInfo = (MsgArenaRewardList)obj; EventCenter.Trigger("recv_arena_reward_info"); });
            NetCenter.Listen("match_reward", OnMatchReward);
        }

        // 领奖: 成功则展示奖励并刷新奖励列表
        static void OnMatchReward(object obj)
        {
            var msg = (MsgArenaReward)obj;
            // A non-zero reason shows a failure tip, and the reward list is not requested again.
            if (msg.reason != 0)
            {
                MessageTip.Inst.Show(Config.Str("string_lingqushibai"), 2);
                return;
            }
            GameReward.Inst.ShowReward(msg.reward);
            NetSender.ArenaRewardList();
        }
    }
}
