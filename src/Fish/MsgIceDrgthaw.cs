/*
 * Unpacks the IceDrgthaw reply, keeping only seatId from its result object, with fallback 0.
 */
using Fish;
using Newtonsoft.Json.Linq;
namespace Fish
{
	public class MsgIceDrgthaw : MsgBase
	{
		public int seatId;
        public MsgIceDrgthaw(JObject obj)
        {

			var result = obj.GetValue("result") as JObject;
			seatId = Int(result, "seatId", 0);
		
        }
	}
}
