/*
 * Turns a tournament reward result into gift items: each key of the optional "rw" object is
 * translated into an item id, and its value becomes the count.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
	public class MsgRoomTournamentReward:MsgBase
	{
		public int gameId;
		public int userId;
		public int code;
		public List<MsgGiftItem> msgGiftItems;
		public MsgRoomTournamentReward(JObject obj)
		{
			JObject result = (JObject)obj.GetValue("result");
			
			gameId = Int(result,"gameId");
			userId = Int(result,"userId");
			code = Int(result,"code");

			// The list is created before the "rw" check, so it is empty rather than null when
			// there is no reward.
			msgGiftItems = new List<MsgGiftItem>();
			if (result["rw"] != null)
			{
				JObject rcResult= (JObject) result.GetValue("rw");

				int itemId = 0;
				foreach (var item in rcResult)
				{
					string itemIdStr = item.Key;
					// "chip" maps to 101 and "dmd" to 102; any other key gets its id from the text
					// after the first ":1".
					if (itemIdStr.Equals("chip"))
					{
						itemId = 101;
					}
					else if (itemIdStr.Equals("dmd"))
					{
						itemId = 102;
					}
					else
					{
						itemId = int.Parse(itemIdStr.Split(new []{":1"},System.StringSplitOptions.None)[1]);
					}
				
					int itemCount = (int)item.Value;
					MsgGiftItem msgGiftItem = new MsgGiftItem(itemId,itemCount,-1);
					msgGiftItems.Add(msgGiftItem);
				}
			}
		}
	}
}
