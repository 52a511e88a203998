/*
 * Reads a phoenix explosion result: table and seat ids, the exploding fish's fId, the round, a
 * long chip total, and an optional "catchFishes" object that maps fish ids to amounts.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
	public class MsgPhoenixExplode:MsgBase
	{
		public int gameId;
		public int seatId;
		public int fId;
		public int round;
		public long chip;
		public Dictionary<int, List<MsgCommonItem>> catchFishes = new Dictionary<int, List<MsgCommonItem>>();
		
		public MsgPhoenixExplode(JObject obj)
		{
			JObject result = (JObject)obj.GetValue("result");
			gameId = Int(result,"gameId");
			seatId = Int(result,"seatId");
			fId = Int(result,"fId");
			round = Int(result,"round");
			chip = Long(result,"chip");

			if (result["catchFishes"] != null)
			{
				JObject catchFishesObj = (JObject) result.GetValue("catchFishes");
				
				// Each key is parsed as a fish id and wrapped in a one-element list holding item
				// id 1 with that fish's amount. A non-numeric key makes int.Parse throw.
				foreach (var item in catchFishesObj)
				{
					int fishId = int.Parse(item.Key.ToString());
					int fValue = Int(catchFishesObj, fishId.ToString());
					List<MsgCommonItem> items = new List<MsgCommonItem>();
					MsgCommonItem msgCommonItem = new MsgCommonItem();
					msgCommonItem.itemId = 1;
					msgCommonItem.itemCount = fValue;
					items.Add(msgCommonItem);
					catchFishes.Add(fishId, items);
				}
			}
		}
	}
}
