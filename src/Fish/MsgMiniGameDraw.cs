/*
 * Copies eight integer fields from the result object into fields with the same names as the keys,
 * including isEnd, totalWin and loc.
 */
namespace Fish
{
	public class MsgMiniGameDraw : MsgBase
	{
		public int gameId;

		public int seatId;

		public int reason;

		public int reward;

		public int win;

		public int isEnd;

		public int totalWin;

		public int loc;

		public MsgMiniGameDraw(Newtonsoft.Json.Linq.JObject obj)
		{
			Newtonsoft.Json.Linq.JObject jObject = (Newtonsoft.Json.Linq.JObject)obj.GetValue("result");
			gameId = base.Int(jObject, "gameId", 0);
			seatId = base.Int(jObject, "seatId", 0);
			reason = base.Int(jObject, "reason", 0);
			reward = base.Int(jObject, "reward", 0);
			win = base.Int(jObject, "win", 0);
			isEnd = base.Int(jObject, "isEnd", 0);
			totalWin = base.Int(jObject, "totalWin", 0);
			loc = base.Int(jObject, "loc", 0);
		}
	}
}
