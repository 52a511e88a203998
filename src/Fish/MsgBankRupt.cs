/*
 * Reads only seatId from the message's result object.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
	public class MsgBankRupt : MsgBase
	{
		public int seatId;

		public MsgBankRupt(JObject obj)
		{
			JObject result = (JObject)obj.GetValue("result");
			seatId = Int(result, "seatId", 0);
		}
	}
}
