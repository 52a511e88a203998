/*
 * Unpacks the IceDrgPiton reply, copying ptStartId and num from its result object, each with
 * fallback 0.
 */
using Fish;
using Newtonsoft.Json.Linq;
namespace Fish
{
	public class MsgIceDrgPiton : MsgBase
	{
		public int ptStartId;
		public int num;
        public MsgIceDrgPiton(JObject obj)
        {

			var result = obj.GetValue("result") as JObject;
			ptStartId = Int(result, "ptStartId", 0);
		
			num = Int(result, "num", 0);
		
        }
	}
}
