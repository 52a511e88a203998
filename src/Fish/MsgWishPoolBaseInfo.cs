/*
 * Parses the wish pool base info. Code, userId and gameId come from result. The wishing coin
 * count, lottery energy and specified card data come from info. The week end interval, the lottery
 * count and the per-reward states come from the week_reward_info block.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Fish
{
    public class MsgWishPoolBaseInfo : MsgBase 
    {
        public int code = 0;
        public int userId = 0;
        public int gameId = 0;
        public int wishCoinCount = 0;
        public int lotteryEnergy = 0;
        public int specifyCardId = 0;
        public long weekEndInterval = 0;
        public int weekLotteryCount = 0;
        public bool specifyCardOwned = false;
        public int specifyCardCounter = 0;
        public List<int> weekLotteryRewardStates;
        public MsgWishPoolBaseInfo(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            code = Int(result, "code", 0);
            userId = Int(result, "userId", 0);
            gameId = Int(result, "gameId", 0);
            JObject info = (JObject)result.GetValue("info");
            wishCoinCount = Int(info, "wishing_coin_count", 0);
            lotteryEnergy = Int(info, "lottery_energy", 0);
            specifyCardId = Int(info, "specify_card_id", 0);
            specifyCardOwned = Bool(info, "specify_card_owned", false);
            specifyCardCounter = Int(info, "specify_card_counter", 0);
            JObject weekInfo = (JObject)info.GetValue("week_reward_info");
            weekEndInterval = Long(weekInfo, "week_end_interval", 0);
            weekLotteryCount = Int(weekInfo, "week_lottery_count", 0);
            // Each array element is cast directly to int.
            JArray array = (JArray)weekInfo.GetValue("week_lottery_reward_states");
            // The list is created only when the array has elements, so an empty array leaves it
            // null rather than empty; e.g. [0,1,1] gives a three-item list.
            if (array.Count > 0)
            {
                weekLotteryRewardStates = new List<int>();
                for (int i = 0; i < array.Count; i++)
                {
                    weekLotteryRewardStates.Add((int)array[i]);
                }
            }
        }
    }
}
