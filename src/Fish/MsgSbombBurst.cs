/*
 * Reads a ground-bomb burst: user, seat, burst location, the weapon id from "wpId", the chip gain,
 * and a map from each caught fish id to its amount.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
	public class MsgSbombBurst:MsgBase
	{
		public int userId;
		public int seatId;
		public int loc;//	地爆位置
		public int gain;				//	击杀amount奖励(chip)
		public int weaponId;
		
		public Dictionary<int, int> items = new Dictionary<int, int>();

		
		public MsgSbombBurst(JObject obj)
		{
			JObject result = (JObject) obj.GetValue("result");
			userId = Int(result,"userId");
			seatId = Int(result,"seatId");
			loc = Int(result,"loc");
			weaponId = Int(result,"wpId");

			JObject gainJsonObj = (JObject) result.GetValue("gain");
			// The gain is nested as {"chip": n}; when there is no "gain" object it is set to 0
			// instead of being read.
			if (gainJsonObj == null)
			{
				gain = 0;
			}
			else
			{
				gain = Int(gainJsonObj,"chip");
			}


			JObject catchByFishIds = (JObject) result.GetValue("catchedFids");
			foreach (var item in catchByFishIds)
			{
				int id = int.Parse(item.Key);
				int value = int.Parse(item.Value.ToString());
				items.Add(id, value);
			}
		}
	}
	
}
