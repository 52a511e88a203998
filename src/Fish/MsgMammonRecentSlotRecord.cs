/*
 * Reads the action, user, game and code fields from result. It then turns each object in the res
 * array into a ResClass holding a name, a count and a seconds value, and appends them in array
 * order.
 */
using System.Collections.Generic;

namespace Fish
{
	public class MsgMammonRecentSlotRecord : MsgBase
	{
		public class ResClass
		{
			public string name;

			public int count;

			public int seconds;
		}

		public string action;

		public int userId;

		public int gameId;

		public int code;

		public List<ResClass> res;

		public MsgMammonRecentSlotRecord(Newtonsoft.Json.Linq.JObject obj)
		{
			Newtonsoft.Json.Linq.JObject val = (Newtonsoft.Json.Linq.JObject)obj.GetValue("result");
			action = base.String(val, "action", "");
			userId = base.Int(val, "userId", 0);
			gameId = base.Int(val, "gameId", 0);
			code = base.Int(val, "code", 0);
			// The list is created before the empty check, so an empty res array leaves res as an
			// empty list rather than null.
			res = new List<ResClass>();
			Newtonsoft.Json.Linq.JArray val2 = (Newtonsoft.Json.Linq.JArray)val.GetValue("res");
			if (((Newtonsoft.Json.Linq.JContainer)val2).Count <= 0)
			{
				return;
			}
			for (int i = 0; i < ((Newtonsoft.Json.Linq.JContainer)val2).Count; i++)
			{
				ResClass resClass = new ResClass();
				Newtonsoft.Json.Linq.JObject val3 = (Newtonsoft.Json.Linq.JObject)val2[i];
				resClass.name = base.String(val3, "name", "");
				resClass.count = base.Int(val3, "count", 0);
				resClass.seconds = base.Int(val3, "seconds", 0);
				res.Add(resClass);
			}
		}
	}
}
