/*
 * Reads a fire result: user, seat, gain, the weapon id from "wpId", and a "catchedFids" object
 * turned into a map from fish id to the amount read back under the same key.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
	public class MsgRuLaiShenZhangFire:MsgBase
	{
		public int userId;
		public int seatId;
		public int gain;				//	击杀amount奖励
		public int weaponId;
		
		public Dictionary<int, int> items = new Dictionary<int, int>();

		public MsgRuLaiShenZhangFire(JObject obj)
		{
			JObject result = (JObject) obj.GetValue("result");
			userId = Int(result,"userId");
			seatId = Int(result,"seatId");
			gain = Int(result, "gain");
			weaponId = Int(result,"wpId");

			JObject catchByFishIds = (JObject) result.GetValue("catchedFids");
			foreach (var item in catchByFishIds)
			{
				int id = int.Parse(item.Key);
				int value = Int(catchByFishIds, id.ToString());
				items.Add(id, value);
			}
		}
	}
	
}
