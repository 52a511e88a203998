using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace Fish
{
	public class MsgAchievementReward : MsgBase
	{
		public int gameId;

		public int code;

		public long curAchievementId;

		public int addAchievementPoint;

		public int replaceRewardId;

		public List<MsgGiftItem> rewards;

		public MsgAchievementInfo.AchieveSub.AchieveDetail achieveDetail;

		public MsgAchievementReward(JObject obj)
		{
			JObject result = (JObject)obj.GetValue("result");
			gameId = Int(result, "gameId", 0);
			code = Int(result, "code", 0);
			addAchievementPoint = Int(result, "achievemtnt_point", 0);
			// On a nonzero code only gameId, code and the point delta are set, and achieveDetail
			// and rewards stay null.
			if (code != 0)
			{
				return;
			}
			JObject replace_show = (JObject)result.GetValue("replace_show");
			achieveDetail = new MsgAchievementInfo.AchieveSub.AchieveDetail
			{
				achievement_point = Int(replace_show, "achievement_point", 0),
				title = String(replace_show, "title", ""),
				icon = String(replace_show, "icon", ""),
				process = Int(replace_show, "process", 0),
				total = Int(replace_show, "total", 0),
				state = Int(replace_show, "state", 0),
				desc = Config.Str(String(replace_show, "desc", "")),
				completions_date = String(replace_show, "completions_date", ""),
				achievement_id = Long(replace_show, "achievement_id"),
				count = Int(replace_show, "count", 0),
				itemId = Int(replace_show, "client_kindId", 0),
				subId = Int(replace_show, "sub_id", 0),
				longDesc = Config.Str(String(replace_show, "target", ""))
			};
			// Keeps the first 10 characters of a longer value; a value of 10 characters or fewer
			// becomes empty.
			if (achieveDetail.completions_date.Length > 10)
			{
				achieveDetail.completions_date = achieveDetail.completions_date.Substring(0, 10);
			}
			else
			{
				achieveDetail.completions_date = "";
			}
			curAchievementId = Long(replace_show, "old_achievement_id");
			JArray jArray = (JArray)result.GetValue("rewards");
			// Missing or empty rewards leave the list null rather than empty.
			if (jArray == null || jArray.Count <= 0)
			{
				return;
			}
			rewards = new List<MsgGiftItem>();
			int it = 0;
			for (int i = 0; i < jArray.Count; i++)
			{
				JObject jObject = (JObject)jArray[i];
				int count = Int(jObject, "count", 0);
				string text = String(jObject, "name", "");
				if (text.Equals("user:chip"))
				{
					it = 101;
				}
				else if (text.Equals("user:diamond"))
				{
					it = 102;
				}
				else
				{
					// Other names use the number after the first colon; ids above 10000 are
					// shifted down, so "item:10123" gives 123.
					int num = int.Parse(text.Split(new char[1]
					{
						':'
					})[1]);
					it = ((num <= 10000) ? num : (num - 10000));
				}
				MsgGiftItem item = new MsgGiftItem(it, count);
				rewards.Add(item);
			}
		}
	}
}
