/*
 * Reads the user, game and code fields from result, then the nested res object. Seven integer
 * counters are copied into the Res created at declaration, followed by one Info per entry of the
 * ranks array, in array order.
 */
using System.Collections.Generic;

namespace Fish
{
	public class MsgMoneyTreeTotal : MsgBase
	{
		public class Res
		{
			public class Info
			{
				public string name;

				public int uid;

				public int score;

				public int rank;
			}

			public int donated_times;

			public int donated_values;

			public int free_flag;

			public int nextTs;

			public int self_rank;

			public int left_donate_times;

			public int left_donate_money_times;

			public List<Info> ranks = new List<Info>();
		}

		public int gameId;

		public int userId;

		public int code;

		/// <summary>
		/// Created at declaration, so the constructor only fills in fields and ranks and never
		/// replaces the object.
		/// </summary>
		public Res res = new Res();

		public MsgMoneyTreeTotal(Newtonsoft.Json.Linq.JObject obj)
		{
			Newtonsoft.Json.Linq.JObject jObject = (Newtonsoft.Json.Linq.JObject)obj.GetValue("result");
			userId = base.Int(jObject, "userId", 0);
			gameId = base.Int(jObject, "gameId", 0);
			code = base.Int(jObject, "code", 0);
			Newtonsoft.Json.Linq.JObject obj2 = (Newtonsoft.Json.Linq.JObject)jObject.GetValue("res");
			res.donated_times = base.Int(obj2, "donated_times", 0);
			res.donated_values = base.Int(obj2, "donated_values", 0);
			res.left_donate_money_times = base.Int(obj2, "left_donate_money_times", 0);
			res.left_donate_times = base.Int(obj2, "left_donate_times", 0);
			res.nextTs = base.Int(obj2, "nextTs", 0);
			res.free_flag = base.Int(obj2, "free_flag", 0);
			res.self_rank = base.Int(obj2, "self_rank", 0);
			// The ranks key must hold an array, because a missing key gives null and the Count
			// read throws.
			Newtonsoft.Json.Linq.JArray val = (Newtonsoft.Json.Linq.JArray)obj2.GetValue("ranks");
			for (int i = 0; i < ((Newtonsoft.Json.Linq.JContainer)val).Count; i++)
			{
				Newtonsoft.Json.Linq.JObject jObject2 = (Newtonsoft.Json.Linq.JObject)val[i];
				// Each entry's name is read from the userName key, not from a name key, while uid,
				// score and rank use keys matching their field names.
				Res.Info info = new Res.Info
				{
					name = base.String(jObject2, "userName", ""),
					uid = base.Int(jObject2, "uid", 0),
					score = base.Int(jObject2, "score", 0),
					rank = base.Int(jObject2, "rank", 0)
				};
				res.ranks.Add(info);
			}
		}
	}
}
