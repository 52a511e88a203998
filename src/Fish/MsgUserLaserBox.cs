/*
 * Unpacks a laser box reply: gameId, action, userId, boxType and code come from the result object,
 * and the reward array is turned into name and count pairs.
 */
using System;
using Fish;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
namespace Fish
{
	public class MsgUserLaserBox : MsgBase
	{
		public string action;
		public int gameId;
		public int userId;
		public string boxType;
		public class Rewards
		{
			public string name;
			public int count;
		}
		public List<Rewards> reward = new List<Rewards>();
		public int code;
        public MsgUserLaserBox(JObject obj)
        {

			var result = obj.GetValue("result") as JObject;
			gameId = Int(result, "gameId", 0);
		
			action = String(result, "action", "");
		
			userId = Int(result, "userId", 0);
		
			boxType = String(result, "boxType", "");
		
			code = Int(result, "code", 0);
		
			JArray rewardsObj = result.GetValue ("reward") as JArray;
			// The reward array is read before this check but walked only when code is 0; for other
			// codes, reward stays an empty list.
			if (code == 0) {
				for (int i = 0; i < rewardsObj.Count; i++) {
					JObject obj_j = rewardsObj [i] as JObject;
					Rewards temp = new Rewards ();
					temp.name = String (obj_j, "name", "");
					temp.count = Int (obj_j, "count", 0);
					this.reward.Add (temp);
				}
			}
        }
	}
}
