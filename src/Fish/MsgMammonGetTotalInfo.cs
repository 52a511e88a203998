/*
 * Reads the action, user, game and code fields from the result object. It then copies four integer
 * counters from the nested res object into a new ResClass.
 */
namespace Fish
{
	public class MsgMammonGetTotalInfo : MsgBase
	{
		public class ResClass
		{
			public int left_slot_count;

			public int state;

			public int charged;

			public int left_seconds;
		}

		public string action;

		public int userId;

		public int gameId;

		public int code;

		public ResClass res;

		public MsgMammonGetTotalInfo(Newtonsoft.Json.Linq.JObject obj)
		{
			Newtonsoft.Json.Linq.JObject jObject = (Newtonsoft.Json.Linq.JObject)obj.GetValue("result");
			action = base.String(jObject, "action", "");
			userId = base.Int(jObject, "userId", 0);
			gameId = base.Int(jObject, "gameId", 0);
			code = base.Int(jObject, "code", 0);
			res = new ResClass();
			// The res key must hold an object, because GetValue returns null for a missing key and
			// every read below would then be given null.
			Newtonsoft.Json.Linq.JObject obj2 = (Newtonsoft.Json.Linq.JObject)jObject.GetValue("res");
			res.state = base.Int(obj2, "state", 0);
			res.left_slot_count = base.Int(obj2, "left_slot_count", 0);
			res.charged = base.Int(obj2, "charged", 0);
			res.left_seconds = base.Int(obj2, "left_seconds", 0);
		}
	}
}
