/*
 * Parses an arena status reply in three parts. Flat integers and the type string come straight
 * from result. An optional weekCp object is flattened into a two-key dictionary. An optional rkLst
 * array becomes RkLst rows in server order.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Fish
{
	public class MsgArenaInfo : MsgBase
	{
		public int gameId;

		public int roomId;

		public int score;

		public int rank;

		public int state;

		public int stime;

		public int etime;

		public string type;

		public int fee;

		public int svTime;

		/// <summary>
		/// Holds the keys nm and s as JToken values built from a string and an int. It stays empty
		/// when result has no weekCp.
		/// </summary>
		public Dictionary<string, JToken> weekCp = new Dictionary<string, JToken>();

		public List<RkLst> rkLst = new List<RkLst>();

		public MsgArenaInfo(JObject obj)
		{
			JObject result = (JObject)obj.GetValue("result");
			gameId = Int(result, "gameId", 0);
			roomId = Int(result, "roomId", 0);
			score = Int(result, "score", 0);
			rank = Int(result, "rank", 0);
			state = Int(result, "state", 0);
			stime = Int(result, "stime", 0);
			etime = Int(result, "etime", 0);
			fee = Int(result, "fee", 0);
			svTime = Int(result, "svTime", 0);
			type = String(result, "type", "");
			if (result["weekCp"] != null)
			{
				JObject jObject = (JObject)result.GetValue("weekCp");
				weekCp.Add("nm", String(jObject, "nm", ""));
				weekCp.Add("s", Int(jObject, "s", 0));
			}
			// A missing rkLst leaves the list empty instead of throwing, unlike in MsgArenaYstd.
			if (result["rkLst"] != null)
			{
				JArray jArray = (JArray)result.GetValue("rkLst");
				for (int i = 0; i < jArray.Count; i++)
				{
					JObject jObject2 = (JObject)jArray[i];
					RkLst rkLst = new RkLst();
					rkLst.rk = Int(jObject2, "rk", 0);
					rkLst.s = Int(jObject2, "s", 0);
					rkLst.nm = String(jObject2, "nm", "");
					this.rkLst.Add(rkLst);
				}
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
