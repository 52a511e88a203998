/*
 * Unpacks a lucky turntable reply: gameId, userId, code, index and luckyTurntableTimes as integers
 * and action as a string, all from the result object. An optional rw object is copied key by key
 * into rw as raw tokens for callers to interpret.
 */
using System;
using System.Collections.Generic;
using Fish;
using Newtonsoft.Json.Linq;
namespace Fish
{
	public class MsgLuckyTurnTable : MsgBase
	{
		public int gameId;
		public int userId;
		public int code;
		public int index;
		public int luckyTurntableTimes;
		public string action;
		public Dictionary<string,JToken> rw = new Dictionary<string, JToken>();
        public MsgLuckyTurnTable(JObject obj)
        {

			var result = obj.GetValue("result") as JObject;
			gameId = Int(result, "gameId", 0);
		
			userId = Int(result, "userId", 0);
		
			code = Int(result, "code", 0);
		
			index = Int(result, "index", 0);
		
			luckyTurntableTimes = Int(result, "luckyTurntableTimes", 0);
		
			action = String(result, "action", "");
		
			if (result["rw"] != null) {
				var resultObj = result.GetValue ("rw") as JObject;
				foreach (var item in resultObj) {
					rw.Add (item.Key,item.Value);
				}
			}
        }
	}
}
