/*
 * Copies gameId and roomId, then turns result.lst into Lst records in server order. The lst array
 * must exist, or the loop throws NullReferenceException at Count. Each field is read through the
 * MsgBase helpers, with 0 or an empty string as the third argument.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Fish
{
	public class MsgArenaFamous : MsgBase
	{
		public int gameId;

		public int roomId;

		public List<Lst> lst = new List<Lst>();

		public MsgArenaFamous(JObject obj)
		{
			JObject result = (JObject)obj.GetValue("result");
			gameId = Int(result, "gameId", 0);
			roomId = Int(result, "roomId", 0);
			JArray jArray = (JArray)result.GetValue("lst");
			for (int i = 0; i < jArray.Count; i++)
			{
				Lst item = new Lst();
				JObject jObject = (JObject)jArray[i];
				item.nm = String(jObject, "nm", "");
				item.wks = String(jObject, "wks", "");
				item.wke = String(jObject, "wke", "");
				item.uid = Int(jObject, "uid", 0);
				item.s = Int(jObject, "s", 0);
				item.purl = String(jObject, "purl", "");
				lst.Add(item);
			}
		}

		public class Lst
		{
			public string nm;

			public int uid;

			public int s;

			public string wks;

			public string wke;

			public string purl;
		}
	}
}
