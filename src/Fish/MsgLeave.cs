/*
 * Unpacks a leave reply, copying gameId, userId and seatId as integers with fallback 0, and
 * isForce as a boolean with fallback false.
 */
using Fish;
using Newtonsoft.Json.Linq;
namespace Fish
{
	public class MsgLeave : MsgBase
	{
		public int gameId;
		public int userId;
		public int seatId;
		public bool isForce;
        public MsgLeave(JObject obj)
        {

			var result = obj.GetValue("result") as JObject;
			gameId = Int(result, "gameId", 0);
		
			userId = Int(result, "userId", 0);
		
			seatId = Int(result, "seatId", 0);
		
			isForce = Bool(result, "isForce", false);
		
        }
	}
}
