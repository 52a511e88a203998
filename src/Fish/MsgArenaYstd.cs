/*
 * Parses the same ranking shape as MsgArenaInfo, but reads nm and s from result itself rather than
 * from a nested object. Both weekCp keys are therefore always added.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Fish
{
	public class MsgArenaYstd : MsgBase
	{
		public int gameId;

		public int roomId;

		public int score;

		public int rank;

		public Dictionary<string, JToken> weekCp = new Dictionary<string, JToken>();

		public List<RkLst> rkLst = new List<RkLst>();

		public MsgArenaYstd(JObject obj)
		{
			JObject result = (JObject)obj.GetValue("result");
			gameId = Int(result, "gameId", 0);
			roomId = Int(result, "roomId", 0);
			score = Int(result, "score", 0);
			rank = Int(result, "rank", 0);
			weekCp.Add("nm", String(result, "nm", ""));
			weekCp.Add("s", Int(result, "s", 0));
			// rkLst is required here; a missing array throws NullReferenceException at Count.
			JArray jArray = (JArray)result.GetValue("rkLst");
			for (int i = 0; i < jArray.Count; i++)
			{
				JObject jObject = (JObject)jArray[i];
				RkLst rkLst = new RkLst();
				rkLst.rk = Int(jObject, "rk", 0);
				rkLst.s = Int(jObject, "s", 0);
				rkLst.nm = String(jObject, "nm", "");
				this.rkLst.Add(rkLst);
			}
		}

		public class RkLst
		{
			public int rk;

			public int s;

			public string nm;
		}
	}
}
