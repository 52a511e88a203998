/*
 * Reads the action, user, game and code fields from result and a single nested res object. From
 * res it copies rewardId and state, then adds one RewardsClass per entry of its rewards array.
 */
using System.Collections.Generic;

namespace Fish
{
	public class MsgMammonSlotOnce : MsgBase
	{
		public class ResClass
		{
			public class RewardsClass
			{
				public string name;

				public int count;
			}

			public int rewardId;

			public int state;

			/// <summary>
			/// Initialized at declaration so that it stays an empty list, not null, when the
			/// rewards array has no entries.
			/// </summary>
			public List<RewardsClass> rewards = new List<RewardsClass>();
		}

		public string action;

		public int userId;

		public int gameId;

		public int code;

		public ResClass res;

		public MsgMammonSlotOnce(Newtonsoft.Json.Linq.JObject obj)
		{
			Newtonsoft.Json.Linq.JObject jObject = (Newtonsoft.Json.Linq.JObject)obj.GetValue("result");
			action = base.String(jObject, "action", "");
			userId = base.Int(jObject, "userId", 0);
			gameId = base.Int(jObject, "gameId", 0);
			code = base.Int(jObject, "code", 0);
			res = new ResClass();
			Newtonsoft.Json.Linq.JObject jObject2 = (Newtonsoft.Json.Linq.JObject)jObject.GetValue("res");
			res.rewardId = base.Int(jObject2, "rewardId", 0);
			res.state = base.Int(jObject2, "state", 0);
			Newtonsoft.Json.Linq.JArray val = (Newtonsoft.Json.Linq.JArray)jObject2.GetValue("rewards");
			// An empty rewards array ends the constructor early, after rewardId and state have
			// already been set.
			if (((Newtonsoft.Json.Linq.JContainer)val).Count <= 0)
			{
				return;
			}
			for (int i = 0; i < ((Newtonsoft.Json.Linq.JContainer)val).Count; i++)
			{
				ResClass.RewardsClass rewardsClass = new ResClass.RewardsClass();
				Newtonsoft.Json.Linq.JObject jObject3 = (Newtonsoft.Json.Linq.JObject)val[i];
				rewardsClass.name = base.String(jObject3, "name", "");
				rewardsClass.count = base.Int(jObject3, "count", 0);
				res.rewards.Add(rewardsClass);
			}
		}
	}
}
