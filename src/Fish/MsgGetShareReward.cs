/*
 * Turns a share-reward reply into gift items: the "result" object gives a status code and a
 * "reward" array, where each entry's "name" picks the item id and its "count" gives the amount.
 */
using System.Collections.Generic;
using Fish;
using Newtonsoft.Json.Linq;

namespace Fish
{
	public class MsgGetShareReward : MsgBase
	{
		public List<MsgGiftItem> giftItems;
		
		public int code;
		
		
		public MsgGetShareReward(JObject msgObj)
		{

			var result = (JObject) msgObj.GetValue("result");
			code = Int(result,"code");
		
			JArray array = (JArray) result.GetValue("reward");
			// giftItems stays null when "reward" is absent or empty, so readers must check for
			// null.
			if (array != null && array.Count > 0)
			{
				giftItems = new List<MsgGiftItem>();
				
				for (int i = 0; i < array.Count; i++)
				{
					MsgGiftItem item;
					
				
					JObject obj = (JObject) array[i];

					int value = Int(obj, "count");
					
					if (String(obj, "name").Equals("user:chip"))
					{
						item = new MsgGiftItem(101, value,-1);
					}
					else if (String(obj, "name").Equals("user:diamond"))
					{
						item = new MsgGiftItem(102, value,-1);
					}
					else if (String(obj, "name").Equals("user:coupon"))
					{
						item = new MsgGiftItem(103, value,-1);
					}
					else
					{
						// Any other name takes its id from the text after the first ":1", e.g.
						// "item:1234" splits into "item" and "234", giving id 234.
						item = new MsgGiftItem(int.Parse(String(obj, "name").Split(new []{":1"},System.StringSplitOptions.None)[1]), value,-1);
					}
					
					giftItems.Add(item);
				}
			}
			
		}
		
	}
}
