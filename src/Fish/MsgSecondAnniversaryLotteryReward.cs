/*
 * Reads a lottery draw result: action, user, game, result code and lottery type. It then reads
 * "res_order" as integers and "res_reward" as rewards with count, http_id and name, keeping both
 * in server order.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Fish
{
	public class MsgSecondAnniversaryLotteryReward : MsgBase
	{
		public string action;
		public int userId;
		public int gameId;
		public int res_code;
		public int lottery_type;
		public List<int> res_order = new List<int>();

		public List<ResReward> res_reward = new List<ResReward>();
		
		public MsgSecondAnniversaryLotteryReward(JObject obj)
		{
			JObject result = (JObject) obj.GetValue("result");
			action = String(result, "action");
			userId = Int(result, "userId");
			gameId = Int(result, "gameId");
			res_code = Int(result, "res_code");
			lottery_type = Int(result, "lottery_type");
			JArray order = (JArray) result.GetValue("res_order");
			for (int i = 0; i < order.Count; i++)
			{
				// Each entry is converted to text and passed to int.Parse, so both the string "3"
				// and the number 3 become 3.
				res_order.Add(int.Parse(order[i].ToString()));
			}
			JArray rewards = (JArray) result.GetValue("res_reward");
			for (int i = 0; i < rewards.Count; i++)
			{
				JObject reward = (JObject) rewards[i];
				ResReward rr = new ResReward();
				rr.count = Int(reward, "count");
				rr.http_id = Int(reward, "http_id");
				rr.name = String(reward, "name");
				res_reward.Add(rr);
			}
		}

		public class ResReward
		{
			public int count = 0;
			public int http_id = 0;
			public string name;
		}
	}
}
