/*
 * Unpacks the MsgComboNbomb reply, keeping only the integer code from its result object, with
 * fallback 0.
 */
using Fish;
using Newtonsoft.Json.Linq;
namespace Fish
{
	public class MsgComboNbomb : MsgBase
	{
		public int code;
        public MsgComboNbomb(JObject obj)
        {

			var result = obj.GetValue("result") as JObject;
			code = Int(result, "code", 0);
		
        }
	}
}
