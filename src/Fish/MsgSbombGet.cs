/*
 * Copies which user and seat got a ground bomb, the fishId it came from, and its burst count.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
	public class MsgSbombGet:MsgBase
	{
		public int userId;
		public int seatId;
		public int fishId;
		/// <summary>
		/// 地爆次数
		/// </summary>
		public int burstTimes;
		
		public MsgSbombGet(JObject obj)
		{

			JObject result = (JObject) obj.GetValue("result");
			userId = Int(result,"userId");
			seatId = Int(result, "seatId");
			fishId = Int(result, "fishId");
			burstTimes = Int(result,"burstTimes");
		}
	}
	
}
