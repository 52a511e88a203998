/*
 * Reads the same fields as the chip donation reply plus an id from result. Only the first res
 * entry becomes a rewards entry, keyed by an id derived from its name and valued by its count.
 */
using System.Collections.Generic;

namespace Fish
{
	public class MsgMoneyTreeHuanquReward : MsgBase
	{
		public int gameId;

		public int userId;

		public int code;

		public int id;

		public Dictionary<int, int> rewards = new Dictionary<int, int>();

		public MsgMoneyTreeHuanquReward(Newtonsoft.Json.Linq.JObject obj)
		{
			Newtonsoft.Json.Linq.JObject jObject = (Newtonsoft.Json.Linq.JObject)obj.GetValue("result");
			userId = base.Int(jObject, "userId", 0);
			gameId = base.Int(jObject, "gameId", 0);
			code = base.Int(jObject, "code", 0);
			id = base.Int(jObject, "id", 0);
			Newtonsoft.Json.Linq.JArray val = (Newtonsoft.Json.Linq.JArray)jObject.GetValue("res");
			// An empty res array leaves rewards empty, and any entries after index 0 are not read.
			if (((Newtonsoft.Json.Linq.JContainer)val).Count > 0)
			{
				Newtonsoft.Json.Linq.JObject jObject2 = (Newtonsoft.Json.Linq.JObject)val[0];
				int value = base.Int(jObject2, "count", 0);
				int key = 0;
				if (base.String(jObject2, "name", "").Equals("user:chip"))
				{
					key = 101;
				}
				else if (base.String(jObject2, "name", "").Equals("user:diamond"))
				{
					key = 102;
				}
				else
				{
					// For names other than the two fixed ones, the text after the first ":1" is
					// parsed; for example, "item:1102" splits into "item" and "102" and gives key
					// 102. Without ":1", array[1] throws an IndexOutOfRangeException.
					string[] array = base.String(jObject2, "name", "").Split(new string[1] { ":1" }, System.StringSplitOptions.None);
					key = int.Parse(array[1]);
				}
				rewards.Add(key, value);
			}
		}
	}
}
