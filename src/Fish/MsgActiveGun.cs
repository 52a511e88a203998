/*
 * Reads the current gun id and the list of gun ids from result. The list is sorted ascending, so
 * its order does not depend on the server.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Fish
{
	public class MsgActiveGun : MsgBase
	{
		public int gameId;

		public int userId;

		public int crgId;

		public List<int> activeGuns;

		public MsgActiveGun(JObject obj)
		{
			JObject result = (JObject)obj.GetValue("result");
			gameId = Int(result, "gameId", 0);
			userId = Int(result, "userId", 0);
			crgId = Int(result, "crgId", 0);
			// crgIds is required; without it the loop throws NullReferenceException at Count.
			JArray jArray = (JArray)result.GetValue("crgIds");
			activeGuns = new List<int>();
			for (int i = 0; i < jArray.Count; i++)
			{
				activeGuns.Add((int)jArray[i]);
			}
			activeGuns.Sort();
		}
	}
}
