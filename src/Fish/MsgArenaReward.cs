/*
 * Turns each entry of the required result.reward array into a MsgGiftItem. The entry's name is
 * mapped to an integer id and paired with its count.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Fish
{
	public class MsgArenaReward : MsgBase
	{
		public int gameId;

		public int userId;

		public int reason;

		public List<MsgGiftItem> reward = new List<MsgGiftItem>();

		public MsgArenaReward(JObject obj)
		{
			JObject result = (JObject)obj.GetValue("result");
			gameId = Int(result, "gameId", 0);
			userId = Int(result, "userId", 0);
			reason = Int(result, "reason", 0);
			JArray jArray = (JArray)result.GetValue("reward");
			for (int i = 0; i < jArray.Count; i++)
			{
				int it = 0;
				JObject jObject = (JObject)jArray[i];
				string text = String(jObject, "name", "");
				int count = Int(jObject, "count", 0);
				// Three fixed names map to 102, 101 and 103; coupon and medal share 103. For names
				// starting with "item", the text after the colon loses its first character and the
				// next four are parsed: "item:01234" gives 1234. Anything shorter throws
				// ArgumentOutOfRangeException. Any other name keeps id 0.
				if (text.Equals("user:diamond"))
				{
					it = 102;
				}
				else if (text.Equals("user:chip"))
				{
					it = 101;
				}
				else if (text.Equals("user:coupon") || text.Equals("user:medal"))
				{
					it = 103;
				}
				else if (text.StartsWith("item", System.StringComparison.Ordinal))
				{
					it = int.Parse(text.Split(new char[1]
					{
						':'
					})[1].Substring(1, 4));
				}
				MsgGiftItem item = new MsgGiftItem(it, count);
				reward.Add(item);
			}
		}
	}
}
