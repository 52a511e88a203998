/*
 * Unpacks a level-up reply: gameId, userId and uLv come from the result object, and a Gain is
 * built only when a gain field exists. chip and dmd go to their own fields; every other gain key
 * becomes an item id mapped to its count.
 */
using System;
using Fish;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
namespace Fish
{
	public class MsgLevelUp : MsgBase
	{
		public int gameId;
		public int userId;
		public int uLv;
		public class Gain
		{
			public int chip;
			public int dmd;
			public Dictionary<int,int> items = new Dictionary<int,int>();
		}
		public Gain gain;
        public MsgLevelUp(JObject obj)
        {

			var result = obj.GetValue("result") as JObject;
			gameId = Int(result, "gameId", 0);
		
			userId = Int(result, "userId", 0);
		
			uLv = Int(result, "uLv", 0);
			if (result ["gain"] != null) {
				var gain_obj = result.GetValue ("gain") as JObject;
				gain = new Gain ();
				gain.chip = Int (gain_obj, "chip", 0);
				gain.dmd = Int (gain_obj, "dmd", 0);
				foreach (var item in gain_obj) {
					if (item.Key == "dmd" || item.Key == "chip") {
						continue;
					}
					// Keys are split on ":1" and the second piece is parsed, e.g. "item:1234" with
					// value 5 gives items[234] = 5.
					var itemKey = int.Parse(item.Key.Split (new string[]{ ":1" }, StringSplitOptions.None)[1]);
					var value = (int)item.Value;
					gain.items.Add (itemKey, value);
				}
			}
        }
	}
}
