/*
 * Unpacks a bag item-buy reply, keeping only the integer code from its result object, with
 * fallback 0.
 */
using Fish;
using Newtonsoft.Json.Linq;
namespace Fish
{
	public class MsgBagItemBuy : MsgBase
	{
		public int code;
        public MsgBagItemBuy(JObject obj)
        {

			var result = obj.GetValue("result") as JObject;
			code = Int(result, "code", 0);
		
        }
	}
}
