/*
 * Unpacks the IceDrgShot reply, copying reason, seatId, pitonId and chip from its result object
 * into integer fields, each with fallback 0.
 */
using Fish;
using Newtonsoft.Json.Linq;
namespace Fish
{
	public class MsgIceDrgShot : MsgBase
	{
		public int reason;
		public int seatId;
		public int pitonId;
		public int chip;
        public MsgIceDrgShot(JObject obj)
        {

			var result = obj.GetValue("result") as JObject;
			reason = Int(result, "reason", 0);
		
			seatId = Int(result, "seatId", 0);
		
			pitonId = Int(result, "pitonId", 0);
		
			chip = Int(result, "chip", 0);
		
        }
	}
}
