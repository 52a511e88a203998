/*
 * Reads the reply to buying eggs in the anniversary lottery: action, user, game and status code.
 * Only when the code is 0 does it also read the egg count and item rewards.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Fish
{
	public class MsgSecondAnniversaryLotteryBuyEgg : MsgBase
	{
		public string action;
		public int userId;
		public int gameId;
		public int buyCount;
		public int code;

		public ResClass res = new ResClass();
		
		public MsgSecondAnniversaryLotteryBuyEgg(JObject obj)
		{
			JObject result = (JObject) obj.GetValue("result");
			action = String(result, "action");
			userId = Int(result, "userId");
			gameId = Int(result, "gameId");
			code = Int(result, "code");
			// On a nonzero code the constructor returns early, so res keeps eggCount 0 and an
			// empty rewards map.
			if (code != 0)
			{
				return;
			}
			JObject info = (JObject) result.GetValue("res");
			res.eggCount = Int(info, "eggCount");
			JArray rewardss = (JArray) info.GetValue("rewards");
			for (int i = 0; i < rewardss.Count; i++)
			{
				JObject rewards = (JObject) rewardss[i];
				// Only names starting with "item:" are kept, with the id taken from the text after
				// the first ":1". A repeated id makes Dictionary.Add throw.
				if (String(rewards, "name").StartsWith("item:", System.StringComparison.Ordinal))
				{
					int itemId = int.Parse(String(rewards, "name").Split(new []{":1"},System.StringSplitOptions.None)[1]);
					int itemCount = Int(rewards, "count");
					res.rewards.Add(itemId, itemCount);
				}
			}
		}

		public class ResClass
		{
			public int eggCount = 0;
			public Dictionary<int, int> rewards = new Dictionary<int, int>();
		}

	}
}
