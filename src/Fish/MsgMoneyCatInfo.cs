/*
 * Reads the game id and action from result, then fills one ActInfo from the nested actInfo object.
 * That includes the numbers of its myLotteryNumberList array, copied in array order.
 */
using System.Collections.Generic;

namespace Fish
{
	public class MsgMoneyCatInfo : MsgBase
	{
		public class ActInfo
		{
			public int leftTime;

			public int payedUserCnt;

			public string numberOfPeriods;

			public int daysBefore;

			public List<int> myLotteryNumberList = new List<int>();
		}

		public int gameId;

		public string action;

		public ActInfo actInfo;

		public MsgMoneyCatInfo(Newtonsoft.Json.Linq.JObject obj)
		{
			Newtonsoft.Json.Linq.JObject jObject = (Newtonsoft.Json.Linq.JObject)obj.GetValue("result");
			gameId = base.Int(jObject, "gameId", 0);
			action = base.String(jObject, "action", "");
			// The actInfo object and its myLotteryNumberList array must both be present, because
			// GetValue returns null for a missing key and Count on a null array throws.
			Newtonsoft.Json.Linq.JObject jObject2 = (Newtonsoft.Json.Linq.JObject)jObject.GetValue("actInfo");
			actInfo = new ActInfo();
			actInfo.leftTime = base.Int(jObject2, "leftTime", 0);
			actInfo.payedUserCnt = base.Int(jObject2, "payedUserCnt", 0);
			actInfo.numberOfPeriods = base.String(jObject2, "numberOfPeriods", "");
			actInfo.daysBefore = base.Int(jObject2, "daysBefore", 0);
			Newtonsoft.Json.Linq.JArray val = (Newtonsoft.Json.Linq.JArray)jObject2.GetValue("myLotteryNumberList");
			for (int i = 0; i < ((Newtonsoft.Json.Linq.JContainer)val).Count; i++)
			{
				// Each element is cast directly to int, so the array is expected to hold integers
				// only.
				int item = (int)val[i];
				actInfo.myLotteryNumberList.Add(item);
			}
		}
	}
}
