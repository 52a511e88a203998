/*
 * Reads a reward id and two time values straight from the top-level object rather than from a
 * result wrapper, then copies the chips array into a list of integers in array order.
 */
using System.Collections.Generic;

namespace Fish
{
	public class MsgMammonInfo : MsgBase
	{
		public int big_slot_rewardid;

		public int startTime;

		public int endTime;

		public List<int> chips = new List<int>();

		public MsgMammonInfo(Newtonsoft.Json.Linq.JObject obj)
		{
			big_slot_rewardid = base.Int(obj, "big_slot_rewardid", 0);
			startTime = base.Int(obj, "startTime", 0);
			endTime = base.Int(obj, "endTime", 0);
			// A missing chips key gives null here, and the Count read in the loop would then throw
			// a NullReferenceException.
			Newtonsoft.Json.Linq.JArray val = (Newtonsoft.Json.Linq.JArray)obj.GetValue("chips");
			for (int i = 0; i < ((Newtonsoft.Json.Linq.JContainer)val).Count; i++)
			{
				int item = (int)val[i];
				chips.Add(item);
			}
		}
	}
}
