/*
 * Reads the nested result.monopoly_info object into fields whose names mostly differ from the keys
 * they come from.
 */
namespace Fish
{
	public class MsgMonopolyInfo : MsgBase
	{
		public int spinLeft;

		public int spinBarValue;

		public int spinBarTotal;

		public int chessIndex;

		public int poolChips;

		public int drop_count;

		public int fishId;

		public MsgMonopolyInfo(Newtonsoft.Json.Linq.JObject jobj)
		{
			// lottery_count fills spinLeft, lottery_pool fills spinBarValue, lottery_pool_cap
			// fills spinBarTotal, pos fills chessIndex and mission_prize fills poolChips, while
			// fish_id and drop_count map to fishId and drop_count.
			Newtonsoft.Json.Linq.JObject jObject = (Newtonsoft.Json.Linq.JObject)((Newtonsoft.Json.Linq.JObject)jobj.GetValue("result")).GetValue("monopoly_info");
			spinLeft = base.Int(jObject, "lottery_count", 0);
			spinBarValue = base.Int(jObject, "lottery_pool", 0);
			spinBarTotal = base.Int(jObject, "lottery_pool_cap", 0);
			chessIndex = base.Int(jObject, "pos", 0);
			poolChips = base.Int(jObject, "mission_prize", 0);
			fishId = base.Int(jObject, "fish_id", 0);
			drop_count = base.Int(jObject, "drop_count", 0);
		}
	}
}
