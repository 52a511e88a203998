/*
 * Reads a per-round catch result shaped like the phoenix explosion message: ids, round, a long
 * chip total, and an optional map from fish id to a single item with id 1 and that amount.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
	public class MsgRoundCatchGain:MsgBase
	{
		public int gameId;
		public int seatId;
		public int fId;
		public int round;
		public long chip;
		public Dictionary<int, List<MsgCommonItem>> catchFishes = new Dictionary<int, List<MsgCommonItem>>();
		
		public MsgRoundCatchGain(JObject obj)
		{
			JObject result = (JObject)obj.GetValue("result");
			gameId = Int(result,"gameId");
			seatId = Int(result,"seatId");
			fId = Int(result,"fId");
			round = Int(result,"round");
			chip = Long(result,"chip");

			if (result["catchFishes"] != null)
			{
				JObject catchFishes = (JObject) result.GetValue("catchFishes");
				
				foreach (var item in catchFishes)
				{
					JToken key = item.Key;
					int fId = int.Parse(key.ToString());
					int fValue = Int(catchFishes,"" + fId);
					List<MsgCommonItem> items = new List<MsgCommonItem>();
					MsgCommonItem msgCommonItem = new MsgCommonItem();
					msgCommonItem.itemId = 1;
					msgCommonItem.itemCount = fValue;
					items.Add(msgCommonItem);
					// this. is needed because the local JObject named catchFishes hides the
					// dictionary field. The local fId also hides the field, which keeps the value
					// read from "fId".
					this.catchFishes.Add(fId,items);
				}
			
			}


		}
	}
}
