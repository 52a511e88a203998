/*
 * Reads the anniversary lottery's activity info into one ActivityInfo: start and end times, a map
 * of lottery counts by key, and a list of reward tiers that each have a points value and their
 * items.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Fish
{
	public class MsgSecondAnniversaryLotteryInfo : MsgBase
	{
		public string action;
		public int userId;
		public int gameId;
		public Dictionary<string, ActivityInfo> activity_info = new Dictionary<string, ActivityInfo>();

		public MsgSecondAnniversaryLotteryInfo(JObject obj)
		{
			JObject result = (JObject) obj.GetValue("result");
			action = String(result, "action");
			userId = Int(result, "userId");
			gameId = Int(result, "gameId");
			JObject activity = (JObject)result.GetValue("activity_info");
			ActivityInfo ai = new ActivityInfo();
			ai.start_time = Int(activity, "start_time");
			ai.end_time = Int(activity, "end_time");
			JObject count = (JObject)activity.GetValue("lottery_count_info");
			foreach (var c in count)
			{
				// Each count value is converted to text and passed to int.Parse, so a value that
				// is not an integer throws.
				ai.lottery_count_info.Add(c.Key, int.Parse(c.Value.ToString()));
			}
			JArray info = (JArray)activity.GetValue("lottery_rewards_info");
			// Tiers keep server order, and each tier's "item" array becomes Item entries with
			// count, http_id and name.
			for (int i = 0; i < info.Count; i++)
			{
				JObject temp_info = (JObject) info[i];
				ActivityInfo.LotteryRewardInfo li = new ActivityInfo.LotteryRewardInfo();
				li.points = Int(temp_info, "points");
				JArray items = (JArray)temp_info.GetValue("item");
				for (int j = 0; j < items.Count; j++)
				{
					JObject ii = (JObject) items[j];
					ActivityInfo.LotteryRewardInfo.Item it = new ActivityInfo.LotteryRewardInfo.Item();
					it.count = Int(ii,"count");
					it.http_id = Int(ii, "http_id");
					it.name = String(ii, "name");
					li.item.Add(it);
				}
				ai.lottery_rewards_info.Add(li);
			}
			
			// The result goes under the fixed key "activity_info", so after construction the
			// dictionary holds exactly this one entry.
			activity_info.Add("activity_info", ai);
			
		}

		/// <summary>
		/// A plain holder whose collections start empty and are filled only by the constructor
		/// above.
		/// </summary>
		public class ActivityInfo
		{
			public int start_time = 0;
			public int end_time = 0;
			public Dictionary<string,int> lottery_count_info = new Dictionary<string,int>();
			public List<LotteryRewardInfo> lottery_rewards_info = new List<LotteryRewardInfo>();
			
			public class LotteryRewardInfo
			{
				public int points = 0;
				public List<Item> item = new List<Item>();
				public class Item
				{
					public int count = 0;
					public int http_id = 0;
					public string name;
				}
				
				
			}
		}
	}
}
