/*
 * Parses an achievement reply from result.ret into public fields that callers read directly. The
 * constructor reads the scalar ids first. It then reads an optional legend entry, the main_list
 * and sub_list summaries, and every achievement_list row. Each legend or achievement_list row is a
 * positional array of thirteen strings, mapped by index into an AchieveDetail. Achievement rows
 * are stored twice: in arrival order in mainAchieveDetails, and grouped by subId in detailsDict,
 * so the same AchieveDetail object sits in both.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Fish
{
	public class MsgAchievementInfo : MsgBase
	{
		public enum AchieveItemState { UNRECEIVED, UNRECEIVE, RECEIVED }	// 未达成、可领取、已领取
		public int main_id;
		public int sub_id;
		public int gameId;
		public int active_achievement_id;
		/// <summary>
		/// Set only when ret holds a non-empty legend array, otherwise null. Its title, desc and
		/// longDesc are stored as received, without the Config.Str pass given to achievement_list
		/// rows.
		/// </summary>
		public AchieveSub.AchieveDetail legend;
		public List<AchieveMain> achieveMains;
		public List<AchieveSub> achieveSubs;
		/// <summary>
		/// Every achievement_list row in server order. It is created before the list is read, so it
		/// is never null after construction.
		/// </summary>
		public List<AchieveSub.AchieveDetail> mainAchieveDetails;

		/// <summary>
		/// The same rows as mainAchieveDetails, keyed by subId, with each list in server order. It
		/// is never null, and it is empty when achievement_list is missing or empty.
		/// </summary>
		public Dictionary<int, List<AchieveSub.AchieveDetail>> detailsDict;

		public MsgAchievementInfo(JObject obj)
		{
			JObject result = (JObject)obj.GetValue("result");
			gameId = Int(result, "gameId", 0);

			JObject ret = (JObject)result.GetValue("ret");
			main_id = Int(ret, "main_id", 0);
			// The active sub id comes from the key active_sub_id, with 1 rather than 0 as the
			// third argument.
			sub_id = Int(ret, "active_sub_id", 1);
			active_achievement_id = Int(ret, "active_achievement_id", 0);

			JArray legend = (JArray)ret.GetValue("legend");

			// Reads thirteen slots by index. A shorter array throws ArgumentOutOfRangeException,
			// and a non-numeric string in a numeric slot makes int.Parse or long.Parse throw
			// FormatException.
			if (legend != null && legend.Count > 0)
			{
				this.legend = new AchieveSub.AchieveDetail
				{
					achievement_id = long.Parse((string)legend[0]),
					achievement_point = int.Parse((string)legend[1]),
					title = (string)legend[2],
					process = int.Parse((string)legend[3]),
					total = int.Parse((string)legend[4]),
					icon = (string)legend[5],
					state = int.Parse((string)legend[6]),
					desc = (string)legend[7],
					completions_date = (string)legend[8],
					count = int.Parse((string)legend[9]),
					itemId = int.Parse((string)legend[10]),
					subId = int.Parse((string)legend[11]),
					longDesc = (string)legend[12],
				};
			}

			JArray mainList = (JArray)ret.GetValue("main_list");
			// achieveMains stays null unless main_list has entries, so callers must check it for
			// null.
			if (mainList != null && mainList.Count > 0)
			{
				achieveMains = new List<AchieveMain>();
				foreach (JObject item in mainList)
				{
					AchieveMain achiveMain = new AchieveMain
					{
						name = Config.Str(String(item, "name", "")),
						main_id = Int(item, "main_id", 0),
						process = Float(item, "process", 0f),
						total = Float(item, "total", 0f),
						main_reward_id = Int(ret, "main_reward_id", 3554),
						achievement_icon = String(item, "achievement_icon", "")
					};
					achieveMains.Add(achiveMain);
				}
			}

			JArray subList = (JArray)ret.GetValue("sub_list");
			// Like achieveMains, achieveSubs stays null when sub_list is absent or empty. Each
			// entry's achieveDetails list is left empty here.
			if (subList != null && subList.Count > 0)
			{
				achieveSubs = new List<AchieveSub>();
				foreach (JObject item in subList)
				{
					AchieveSub achieveSub = new AchieveSub();
					achieveSub.name = Config.Str(String(item, "name", ""));
					achieveSub.sub_id = Int(item, "sub_id", 0);
					achieveSub.main_id = Int(item, "main_id", 0);
					achieveSubs.Add(achieveSub);
				}
			}

			detailsDict = new Dictionary<int, List<AchieveSub.AchieveDetail>>();
			mainAchieveDetails = new List<AchieveSub.AchieveDetail>();
			JArray arr = (JArray)ret.GetValue("achievement_list");
			// Returning here leaves both collections empty rather than null.
			if (arr == null || arr.Count <= 0) {
				return;
			}
			for (int i = 0; i < arr.Count; i++) {
				JArray detailJArray = (JArray)arr[i];
				AchieveSub.AchieveDetail d = new AchieveSub.AchieveDetail {
					achievement_id = long.Parse((string)detailJArray[0]),
					achievement_point = int.Parse((string)detailJArray[1]),
					title = Config.Str((string)detailJArray[2]),
					process = int.Parse((string)detailJArray[3]),
					total = int.Parse((string)detailJArray[4]),
					icon = (string)detailJArray[5],
					state = int.Parse((string)detailJArray[6]),
					desc = Config.Str((string)detailJArray[7]),
					completions_date = (string)detailJArray[8],
					count = int.Parse((string)detailJArray[9]),
					itemId = int.Parse((string)detailJArray[10]),
					subId = int.Parse((string)detailJArray[11]),
					longDesc = Config.Str((string)detailJArray[12]),
				};

				// Keeps only the first ten characters: a nineteen-character value is cut to its
				// leading ten, and shorter values are unchanged. A null value in slot 8 throws
				// NullReferenceException here.
				if (d.completions_date.Length > 10)
				{
					d.completions_date = d.completions_date.Substring(0, 10);
				}
				mainAchieveDetails.Add(d);
				// Appends to the existing group for this subId or starts a new one. For example,
				// rows with subIds 3, 3, 5 give {3: [row1, row2], 5: [row3]}.
				if (detailsDict.ContainsKey(d.subId))
				{
					detailsDict[d.subId].Add(d);
					continue;
				}
				List<AchieveSub.AchieveDetail> list2 = new List<AchieveSub.AchieveDetail>();
				list2.Add(d);
				detailsDict[d.subId] = list2;
			}
		}

		public class AchieveMain
		{
			public string name;

			public int main_id;

			public float process;

			public float total;

			public string achievement_icon;

			public int main_reward_id;

			public MsgCommonItem reward;
		}

		public class AchieveSub
		{
			public string name;

			public int sub_id;

			public int main_id;

			public List<AchieveDetail> achieveDetails = new List<AchieveDetail>();

			public class AchieveDetail
			{
				public long achievement_id;

				public int achievement_point;

				public string title;

				public int process;

				public int total;

				public string icon;

				public int state;

				public string desc;

				public int count;

				public string completions_date;

				public int itemId;

				public int subId;

				public string longDesc;
			}
		}
	}
}
