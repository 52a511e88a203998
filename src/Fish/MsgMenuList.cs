/*
 * Reads the game id and user id from result, then copies each entry of the menus array into menus
 * as a string, in array order.
 */
using System.Collections.Generic;

namespace Fish
{
	public class MsgMenuList : MsgBase
	{
		public int gameId;

		public long userId;

		public List<string> menus = new List<string>();

		public MsgMenuList(Newtonsoft.Json.Linq.JObject obj)
		{
			Newtonsoft.Json.Linq.JObject jObject = (Newtonsoft.Json.Linq.JObject)obj.GetValue("result");
			gameId = base.Int(jObject, "gameId", 0);
			// userId is read as a long here, while the other messages in these files read their
			// user ids as int.
			userId = base.Long(jObject, "userId", 0L);
			Newtonsoft.Json.Linq.JArray val = (Newtonsoft.Json.Linq.JArray)jObject.GetValue("menus");
			for (int i = 0; i < ((Newtonsoft.Json.Linq.JContainer)val).Count; i++)
			{
				menus.Add((string)val[i]);
			}
		}
	}
}
