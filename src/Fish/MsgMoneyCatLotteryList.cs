/*
 * Builds one LotteryList from the nested result.lotteryList object. It holds the period string,
 * numberA, the paid user count, one RankList per rankList entry, and one MyLotteryInfo with its
 * lottery numbers. The rank entries are read before myLotteryInfo, and both the rankList array and
 * the myLotteryInfo object must exist for the constructor to finish.
 */
using System.Collections.Generic;

namespace Fish
{
	public class MsgMoneyCatLotteryList : MsgBase
	{
		public class LotteryList
		{
			public class RankList
			{
				public string name;

				public int rank;

				public string reward;

				public string headUrl;

				public string userId;

				public string lotteryNumber;

				public string vipLevel;
			}

			public class MyLotteryInfo
			{
				/// <summary>
				/// rank is read as a string here, while RankList.rank is read as an int.
				/// </summary>
				public string rank;

				public int reward;

				public string name;

				public string purl;

				public List<int> lotteryNumberList = new List<int>();
			}

			public string numberOfPeriods;

			/// <summary>
			/// Set to -1 when the numberA key is absent, so -1 marks a number the message did not
			/// carry.
			/// </summary>
			public int numberA;

			public int payedUserCnt;

			public MyLotteryInfo myLotteryInfo;

			public List<RankList> rankList = new List<RankList>();
		}

		public int gameId;

		public string action;

		public LotteryList lotteryList;

		public MsgMoneyCatLotteryList(Newtonsoft.Json.Linq.JObject obj)
		{
			Newtonsoft.Json.Linq.JObject jObject = (Newtonsoft.Json.Linq.JObject)obj.GetValue("result");
			gameId = base.Int(jObject, "gameId", 0);
			action = base.String(jObject, "action", "");
			Newtonsoft.Json.Linq.JObject jObject2 = (Newtonsoft.Json.Linq.JObject)jObject.GetValue("lotteryList");
			lotteryList = new LotteryList();
			lotteryList.numberOfPeriods = base.String(jObject2, "numberOfPeriods", "");
			// GetValue returns null only when the key is missing; when the key exists, its value
			// is read through base.Int with 0 as the default argument.
			if (jObject2.GetValue("numberA") == null)
			{
				lotteryList.numberA = -1;
			}
			else
			{
				lotteryList.numberA = base.Int(jObject2, "numberA", 0);
			}
			lotteryList.payedUserCnt = base.Int(jObject2, "payedUserCnt", 0);
			// Entries are appended in the order of the array, so rankList is not sorted here by
			// its rank field.
			Newtonsoft.Json.Linq.JArray val = (Newtonsoft.Json.Linq.JArray)jObject2.GetValue("rankList");
			for (int i = 0; i < ((Newtonsoft.Json.Linq.JContainer)val).Count; i++)
			{
				LotteryList.RankList rankList = new LotteryList.RankList();
				Newtonsoft.Json.Linq.JObject jObject3 = (Newtonsoft.Json.Linq.JObject)val[i];
				rankList.name = base.String(jObject3, "name", "");
				rankList.rank = base.Int(jObject3, "rank", 0);
				rankList.reward = base.String(jObject3, "reward", "");
				rankList.headUrl = base.String(jObject3, "headUrl", "");
				rankList.userId = base.String(jObject3, "userId", "");
				rankList.lotteryNumber = base.String(jObject3, "lotteryNumber", "");
				rankList.vipLevel = base.String(jObject3, "vipLevel", "");
				lotteryList.rankList.Add(rankList);
			}
			// myLotteryInfo and its lotteryNumberList must both be present, because GetValue
			// returns null for a missing key and Count on a null array throws.
			Newtonsoft.Json.Linq.JObject jObject4 = (Newtonsoft.Json.Linq.JObject)jObject2.GetValue("myLotteryInfo");
			lotteryList.myLotteryInfo = new LotteryList.MyLotteryInfo();
			lotteryList.myLotteryInfo.rank = base.String(jObject4, "rank", "");
			lotteryList.myLotteryInfo.reward = base.Int(jObject4, "reward", 0);
			lotteryList.myLotteryInfo.name = base.String(jObject4, "name", "");
			lotteryList.myLotteryInfo.purl = base.String(jObject4, "purl", "");
			Newtonsoft.Json.Linq.JArray val2 = (Newtonsoft.Json.Linq.JArray)jObject4.GetValue("lotteryNumberList");
			for (int j = 0; j < ((Newtonsoft.Json.Linq.JContainer)val2).Count; j++)
			{
				int item = (int)val2[j];
				lotteryList.myLotteryInfo.lotteryNumberList.Add(item);
			}
		}
	}
}
