/*
 * Reads the game id and action from result, then copies each integer of the rewardList array into
 * rewardList in order; an empty array leaves the list empty.
 */
using System.Collections.Generic;

namespace Fish
{
	public class MsgMoneyCatRewardList : MsgBase
	{
		public int gameId;

		public string action;

		public List<int> rewardList = new List<int>();

		public MsgMoneyCatRewardList(Newtonsoft.Json.Linq.JObject obj)
		{
			Newtonsoft.Json.Linq.JObject jObject = (Newtonsoft.Json.Linq.JObject)obj.GetValue("result");
			gameId = base.Int(jObject, "gameId", 0);
			action = base.String(jObject, "action", "");
			Newtonsoft.Json.Linq.JArray val = (Newtonsoft.Json.Linq.JArray)jObject.GetValue("rewardList");
			for (int i = 0; i < ((Newtonsoft.Json.Linq.JContainer)val).Count; i++)
			{
				int item = (int)val[i];
				rewardList.Add(item);
			}
		}
	}
}
