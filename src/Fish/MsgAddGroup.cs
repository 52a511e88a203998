/*
 * Reads the required groups array into Group objects in server order, copying each entry's grpId,
 * enT and fStartId. A missing array throws NullReferenceException at Count.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Fish
{
	public class MsgAddGroup : MsgBase
	{
		public int gameId;

		public List<Group> groups = new List<Group>();

		public MsgAddGroup(JObject obj)
		{
			JObject result = (JObject)obj.GetValue("result");
			gameId = Int(result, "gameId", 0);
			JArray jArray = (JArray)result.GetValue("groups");
			for (int i = 0; i < jArray.Count; i++)
			{
				JObject jObject = (JObject)jArray[i];
				Group item = new Group
				{
					grpId = String(jObject, "grpId", ""),
					enT = Float(jObject, "enT", 0f),
					fStartId = Int(jObject, "fStartId", 0)
				};
				groups.Add(item);
			}
		}

		public class Group
		{
			public string grpId;

			public float enT;

			public int fStartId;
		}
	}
}
