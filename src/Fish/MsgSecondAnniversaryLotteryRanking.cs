/*
 * Reads the anniversary lottery ranking from the "rankInfo" object: a list of ranked players from
 * "rank_info" and, when present, the caller's own entry from "my_rank_info". Each entry carries
 * rank, VIP level, score, user name, head_url and a reward map.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Fish
{
	public class MsgSecondAnniversaryLotteryRanking : MsgBase
	{
		public string action;
		public int userId;
		public int gameId;
		public Dictionary<string, RankInfo> rankInfo = new Dictionary<string, RankInfo>();
		
		public MsgSecondAnniversaryLotteryRanking(JObject obj)
		{
			JObject result = (JObject) obj.GetValue("result");
			action = String(result, "action");
			userId = Int(result, "userId");
			gameId = Int(result, "gameId");
			JObject rank_info = (JObject) result.GetValue("rankInfo");
			RankInfo r = new RankInfo();
			JArray info = (JArray) rank_info.GetValue("rank_info");
			if (info.Count > 0)
			{
				for (int i = 0; i < info.Count; i++)
				{
					JObject temp = (JObject) info[i];
					RankInfo.Rank_Info ri = new RankInfo.Rank_Info();
					ri.rank = Int(temp, "rank");
					ri.vip_level = Int(temp, "vip_level");
					ri.rank_score = Int(temp, "rank_score");
					ri.user_name = String(temp, "user_name");
					ri.head_url = String(temp, "head_url");
					// Rewards are kept as raw JToken values keyed by name, so callers decide how
					// to read each reward.
					JObject reward = (JObject) temp.GetValue("rank_reward");
					foreach (var item in reward)
					{
						ri.rank_reward.Add(item.Key, item.Value);
					}
		
					r.rank_info.Add(ri);
				}
				
			}

			
			// The own entry is optional: when it is absent, my_rank_info stays empty instead of
			// holding a default entry.
			JObject my_rank_info = (JObject) rank_info.GetValue("my_rank_info");
			if (my_rank_info != null)
			{
				RankInfo.MyRankInfo myri = new RankInfo.MyRankInfo();
				myri.rank = Int(my_rank_info, "rank");
				myri.vip_level = Int(my_rank_info, "vip_level");
				myri.rank_score = Int(my_rank_info, "rank_score");
				myri.user_name = String(my_rank_info, "user_name");
				myri.head_url = String(my_rank_info, "head_url");
				JObject reward = (JObject) my_rank_info.GetValue("rank_reward");
				foreach (var item in reward)
				{
					myri.rank_reward.Add(item.Key, item.Value);
				}

				// Stored under the fixed key "my_rank_info", so that map holds at most one entry.
				r.my_rank_info.Add("my_rank_info", myri);
			}

			
			// The whole RankInfo goes under the fixed key "rankInfo", giving the outer map exactly
			// one entry.
			rankInfo.Add("rankInfo", r);
		}

		public class RankInfo
		{
			public List<Rank_Info> rank_info = new List<Rank_Info>();
			public Dictionary<string, MyRankInfo> my_rank_info = new Dictionary<string, MyRankInfo>();
			/// <summary>
			/// Mirrors MyRankInfo field for field, and each type is filled by its own block in the
			/// constructor.
			/// </summary>
			public class Rank_Info
			{
				public int rank = 0;
				public string user_name;
				public string head_url;
				public int vip_level = 0;
				public int rank_score = 0;
				public Dictionary<string, JToken> rank_reward = new Dictionary<string, JToken>();
			}

			public class MyRankInfo
			{
				public int rank = 0;
				public string user_name;
				public string head_url;
				public int vip_level = 0;
				public int rank_score = 0;
				public Dictionary<string, JToken> rank_reward = new Dictionary<string, JToken>();
			}

			
			
			
			
		}
	}
}
