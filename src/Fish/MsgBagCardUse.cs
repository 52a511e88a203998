/*
 * Unpacks a bag card-use reply, copying code, itemId and userId from its result object into public
 * fields, each with fallback 0.
 */
using Fish;
using Newtonsoft.Json.Linq;
namespace Fish
{
	public class MsgBagCardUse : MsgBase
	{
		public int code;
		public int itemId;
		public int userId;
        public MsgBagCardUse(JObject obj)
        {

			var result = obj.GetValue("result") as JObject;
			code = Int(result, "code", 0);
		
			itemId = Int(result, "itemId", 0);
		
			userId = Int(result, "userId", 0);
		
        }
	}
}
