/*
 * Unpacks a lottery reward reply: gameId, userId, seatId and reason are integers from the result
 * object, and a Reward with level and prize is built from its nested reward object.
 */
using System;
using Fish;
using Newtonsoft.Json.Linq;
namespace Fish
{
	public class MsgLotteryReward : MsgBase
	{
		public int gameId;
		public int userId;
		public int seatId;
		public int reason;
		public class Reward
		{
			public int level;
			public string prize;
		}
		public Reward reward;
        public MsgLotteryReward(JObject obj)
        {

			var result = obj.GetValue("result") as JObject;
			gameId = Int(result, "gameId", 0);
		
			userId = Int(result, "userId", 0);
		
			seatId = Int(result, "seatId", 0);
		
			reason = Int(result, "reason", 0);
		
			var resultObj = result.GetValue ("reward") as JObject;
			// reward stays null when the reward field is absent or not an object.
			if (resultObj != null) {
				reward = new Reward();
				reward.level = Int (resultObj, "level", 0);
				reward.prize = String (resultObj, "prize", "");
			}

        }
	}
}
