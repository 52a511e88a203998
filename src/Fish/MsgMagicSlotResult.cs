/*
 * Parses a slot result nested at result.res into a magicSlotResult, keeping its position, a
 * round-end flag and only the first object of the rewards array as its single reward.
 */
namespace Fish
{
	public class MsgMagicSlotResult : MsgBase
	{
		public magicSlotResult slotResult;

		public MsgMagicSlotResult(Newtonsoft.Json.Linq.JObject obj)
		{
			Newtonsoft.Json.Linq.JObject jObject = (Newtonsoft.Json.Linq.JObject)((Newtonsoft.Json.Linq.JObject)obj.GetValue("result")).GetValue("res");
			Newtonsoft.Json.Linq.JArray val = (Newtonsoft.Json.Linq.JArray)jObject.GetValue("rewards");
			slotResult = new magicSlotResult();
			slotResult.pos = base.Int(jObject, "pos", 0);
			// Only the value 1 makes isRoundEnd true, so 0, 2 or any other integer gives false.
			slotResult.isRoundEnd = base.Int(jObject, "isRoundEnd", 0) == 1;
			slotResult.reward = new magicRewardItem();
			// The rewards array must hold at least one object, because index 0 is read here
			// without checking the count.
			Newtonsoft.Json.Linq.JObject val2 = (Newtonsoft.Json.Linq.JObject)val[0];
			slotResult.reward.count = base.Int(val2, "count", 0);
			slotResult.reward.name = base.String(val2, "name", "");
		}
	}
}
