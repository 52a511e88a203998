/*
 * Reads the user, game and code fields from result. It then converts each entry of the res array,
 * in array order, into a MsgGiftItem built from an id derived from the entry's name and the
 * entry's count.
 */
using System.Collections.Generic;

namespace Fish
{
	public class MsgMoneyTreeDonateMaterial : MsgBase
	{
		public int gameId;

		public int userId;

		public int code;

		public List<MsgGiftItem> giftItems = new List<MsgGiftItem>();

		public MsgMoneyTreeDonateMaterial(Newtonsoft.Json.Linq.JObject obj)
		{
			Newtonsoft.Json.Linq.JObject jObject = (Newtonsoft.Json.Linq.JObject)obj.GetValue("result");
			userId = base.Int(jObject, "userId", 0);
			gameId = base.Int(jObject, "gameId", 0);
			code = base.Int(jObject, "code", 0);
			Newtonsoft.Json.Linq.JArray val = (Newtonsoft.Json.Linq.JArray)jObject.GetValue("res");
			if (((Newtonsoft.Json.Linq.JContainer)val).Count <= 0)
			{
				return;
			}
			for (int i = 0; i < ((Newtonsoft.Json.Linq.JContainer)val).Count; i++)
			{
				Newtonsoft.Json.Linq.JObject jObject2 = (Newtonsoft.Json.Linq.JObject)val[i];
				int sum = base.Int(jObject2, "count", 0);
				// The id is 101 for "user:chip", 102 for "user:diamond", and otherwise the integer
				// after the first ":1" in the name; for example, "item:1307" gives 307. The third
				// argument is -1 for every item, and a name without ":1" throws an
				// IndexOutOfRangeException.
				MsgGiftItem item = ((!base.String(jObject2, "name", "").Equals("user:chip")) ? ((!base.String(jObject2, "name", "").Equals("user:diamond")) ? new MsgGiftItem(int.Parse(base.String(jObject2, "name", "").Split(new string[1] { ":1" }, System.StringSplitOptions.None)[1]), sum, -1) : new MsgGiftItem(102, sum, -1)) : new MsgGiftItem(101, sum, -1));
				giftItems.Add(item);
			}
		}
	}
}
