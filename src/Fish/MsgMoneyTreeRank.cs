/*
 * Reads the user, game and code fields from result. It builds one Info per entry of the res array,
 * each holding a ts, an id and its ranks strings, appended in array order.
 */
using System.Collections.Generic;

namespace Fish
{
	public class MsgMoneyTreeRank : MsgBase
	{
		public class Res
		{
			public class Info
			{
				public int ts;

				public int id;

				public List<string> ranks = new List<string>();
			}

			public List<Info> infoList = new List<Info>();
		}

		public int gameId;

		public int userId;

		public int code;

		/// <summary>
		/// res is created at declaration, so infoList is an empty list rather than null when the
		/// res array has no entries.
		/// </summary>
		public Res res = new Res();

		public MsgMoneyTreeRank(Newtonsoft.Json.Linq.JObject obj)
		{
			Newtonsoft.Json.Linq.JObject jObject = (Newtonsoft.Json.Linq.JObject)obj.GetValue("result");
			userId = base.Int(jObject, "userId", 0);
			gameId = base.Int(jObject, "gameId", 0);
			code = base.Int(jObject, "code", 0);
			Newtonsoft.Json.Linq.JArray val = (Newtonsoft.Json.Linq.JArray)jObject.GetValue("res");
			for (int i = 0; i < ((Newtonsoft.Json.Linq.JContainer)val).Count; i++)
			{
				Newtonsoft.Json.Linq.JObject jObject2 = (Newtonsoft.Json.Linq.JObject)val[i];
				Res.Info info = new Res.Info
				{
					ts = base.Int(jObject2, "ts", 0),
					id = base.Int(jObject2, "id", 0)
				};
				// Every entry must carry a ranks array, because a missing key gives null and the
				// Count read below throws.
				Newtonsoft.Json.Linq.JArray val2 = (Newtonsoft.Json.Linq.JArray)jObject2.GetValue("ranks");
				for (int j = 0; j < ((Newtonsoft.Json.Linq.JContainer)val2).Count; j++)
				{
					info.ranks.Add((string)val2[j]);
				}
				res.infoList.Add(info);
			}
		}
	}
}
