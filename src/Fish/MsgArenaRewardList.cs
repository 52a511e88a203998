/*
 * Parses two required arrays from result, in server order and goto first. Each goto entry becomes
 * a GotoArena. Each lst entry becomes a Lst record with its own rwx map of counts. If either array
 * is missing, the constructor throws NullReferenceException at Count, and a lst entry without an
 * rwx object fails the same way when it is enumerated.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Fish
{
	public class MsgArenaRewardList : MsgBase
	{
		public int gameId;

		public int userId;

		public List<Lst> lst = new List<Lst>();

		public List<GotoArena> gotoArena = new List<GotoArena>();

		public MsgArenaRewardList(JObject obj)
		{
			JObject result = (JObject)obj.GetValue("result");
			gameId = Int(result, "gameId", 0);
			userId = Int(result, "userId", 0);
			JArray jArray = (JArray)result.GetValue("goto");
			for (int i = 0; i < jArray.Count; i++)
			{
				GotoArena item = new GotoArena();
				JObject jObject = (JObject)jArray[i];
				// canEnter is the only boolean here and is read through Bool. Every other field
				// uses Int or String.
				item.canEnter = Bool(jObject, "canEnter", false);
				item.type = String(jObject, "type", "");
				item.score = Int(jObject, "score", 0);
				item.rank = Int(jObject, "rank", 0);
				item.state = Int(jObject, "state", 0);
				item.stime = Int(jObject, "stime", 0);
				item.etime = Int(jObject, "etime", 0);
				item.fee = Int(jObject, "fee", 0);
				gotoArena.Add(item);
			}
			JArray jArray2 = (JArray)result.GetValue("lst");
			for (int i = 0; i < jArray2.Count; i++)
			{
				Lst lst = new Lst();
				JObject jObject2 = (JObject)jArray2[i];
				lst.rank = Int(jObject2, "rank", 0);
				lst.stime = Int(jObject2, "stime", 0);
				lst.etime = Int(jObject2, "etime", 0);
				lst.type = String(jObject2, "type", "");
				lst.times = Int(jObject2, "times", 0);
				lst.roomId = String(jObject2, "roomId", "");
				lst.instId = String(jObject2, "instId", "");
				// Each rwx value is turned into text and parsed with int.Parse. A value of 5
				// becomes 5, while a fractional or non-numeric value throws FormatException.
				foreach (KeyValuePair<string, JToken> item2 in (JObject)jObject2.GetValue("rwx"))
				{
					lst.rwx.Add(item2.Key, int.Parse(item2.Value.ToString()));
				}
				this.lst.Add(lst);
			}
		}

		public class Lst
		{
			public int rank;

			public int stime;

			public int etime;

			public string type;

			public int times;

			public string roomId;

			public string instId;

			/// <summary>
			/// Reward counts keyed by the raw rwx key string. The keys are not split or
			/// reinterpreted.
			/// </summary>
			public Dictionary<string, int> rwx = new Dictionary<string, int>();
		}

		public class GotoArena
		{
			public bool canEnter;

			public string type;

			public int score;

			public int rank;

			public int state;

			public int stime;

			public int etime;

			public int fee;
		}
	}
}
