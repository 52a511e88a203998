/*
 * Unpacks a mail-receive reply into MsgGiftItem entries, one per key of the optional rewards
 * object, with itemId derived from the key and count from its value.
 */
using System;
using System.Collections.Generic;
using Fish;
using Newtonsoft.Json.Linq;
namespace Fish
{
	public class MsgMailReceive : MsgBase
	{
		public int code;
		public string action;
		public List<MsgGiftItem> msgGiftItems;
        public MsgMailReceive(JObject obj)
        {

			var result = obj.GetValue("result") as JObject;
			action = String(result, "action", "");
			code = Int(result, "code", 0);
			msgGiftItems = new List<MsgGiftItem> ();
			if (result ["rewards"] != null) {
				var rewardsObj = result.GetValue ("rewards") as JObject;
				int itemId = 0;
				foreach (var item in rewardsObj) {
					string key = item.Key;
					// user:chip and user:diamond map to the fixed ids 101 and 102; other keys are
					// split on ":1", as in "item:1234" giving 234.
					if (key.Equals ("user:chip")) {
						itemId = 101;
					} else if (key.Equals ("user:diamond")) {
						itemId = 102;
					} else {
						itemId = int.Parse (key.Split (new string[]{ ":1" }, StringSplitOptions.None)[1]);
					}
					long value = (long)item.Value;
					int count = 0;
					// Counts are clamped at the top of int range, e.g. 3000000000 becomes
					// 2147483647.
					if (value >= int.MaxValue) {
						count = int.MaxValue;
					} else {
						count = (int)value;
					}
					MsgGiftItem giftItem = new MsgGiftItem (itemId, count, -1);
					msgGiftItems.Add (giftItem);
				}
			}
        }
	}
}
