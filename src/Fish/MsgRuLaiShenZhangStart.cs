using Newtonsoft.Json.Linq;

namespace Fish
{
	public class MsgRuLaiShenZhangStart:MsgBase
	{
		public int userId;

		public int seatId;
		//	userId : ,					//	X	用户ID
		//seatId : ,					//	X	座位号
		public int gameId;
		//	gameId : ,					//	X	桌位ID
		//	fishId : ,					//	X	出现的鱼
		public int fishId;
		//	rounds : ,					//	X	鱼游动的轨迹（最外圈显示位置给客户端)这个是鱼凝聚在鱼的镜像上形成的圈圈
		public int rounds;//
		//	chip : ,						//	X	获得的值
		public int chip;

		/// <summary>
		/// Copies the start fields straight from result; chip here is an int, unlike the long chip
		/// in catch-gain messages.
		/// </summary>
		public MsgRuLaiShenZhangStart(JObject obj)
		{
			
			JObject result = (JObject) obj.GetValue("result");
			userId = Int(result,"userId");
			seatId = Int(result, "seatId");
			gameId = Int(result, "gameId");
			fishId = Int(result, "fishId");
			rounds = Int(result, "rounds");
			chip = Int(result, "chip");
		}
	}
}
