/*
 * Copies four integers (value, type, gameId and maxValue) from the message's "result" object into
 * public fields.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
	public class MsgShenniu:MsgBase
	{
		public int value, type,gameId,maxValue;
		
		public MsgShenniu( JObject obj)
		{
			
			
			JObject result = (JObject) obj.GetValue("result");
			value = Int(result, "value");
			type = Int(result, "type");
			gameId = Int(result, "gameId");
			maxValue = Int(result, "maxValue");
		}
	}
}
