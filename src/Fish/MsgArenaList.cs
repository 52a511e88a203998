/*
 * Reads result.rooms into Rooms entries holding each room's rid, sceneName and type, in server
 * order. The rooms array is required; without it the loop throws NullReferenceException at Count.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Fish
{
	public class MsgArenaList : MsgBase
	{
		public int gameId;

		public List<Rooms> rooms = new List<Rooms>();

		public MsgArenaList(JObject obj)
		{
			JObject result = (JObject)obj.GetValue("result");
			gameId = Int(result, "gameId", 0);
			JArray jArray = (JArray)result.GetValue("rooms");
			for (int i = 0; i < jArray.Count; i++)
			{
				JObject jObject = (JObject)jArray[i];
				Rooms item = new Rooms
				{
					rid = Int(jObject, "rid", 0),
					sceneName = String(jObject, "sceneName", ""),
					type = String(jObject, "type", "")
				};
				rooms.Add(item);
			}
		}

		public class Rooms
		{
			public int rid;

			public string sceneName;

			public string type;
		}
	}
}
