/*
 * Reads the user, game and code fields from result. It then walks every property of the res
 * object, storing the property name parsed as an int as the key and its value as a string in
 * inventory.
 */
using System.Collections.Generic;

namespace Fish
{
	public class MsgMoneyTreeHuanquList : MsgBase
	{
		public int gameId;

		public int userId;

		public int code;

		public Dictionary<int, string> inventory = new Dictionary<int, string>();

		public MsgMoneyTreeHuanquList(Newtonsoft.Json.Linq.JObject obj)
		{
			Newtonsoft.Json.Linq.JObject jObject = (Newtonsoft.Json.Linq.JObject)obj.GetValue("result");
			userId = base.Int(jObject, "userId", 0);
			gameId = base.Int(jObject, "gameId", 0);
			code = base.Int(jObject, "code", 0);
			Newtonsoft.Json.Linq.JObject val = (Newtonsoft.Json.Linq.JObject)jObject.GetValue("res");
			using (System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<string, Newtonsoft.Json.Linq.JToken>> enumerator = val.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					System.Collections.Generic.KeyValuePair<string, Newtonsoft.Json.Linq.JToken> current = enumerator.Current;
					// Property names must be integer text, or int.Parse throws a FormatException.
					// Names such as "1" and "01" parse to the same key, and Dictionary.Add then
					// throws an ArgumentException.
					inventory.Add(int.Parse(current.Key), (string)current.Value);
				}
			}
		}
	}
}
