/*
 * Copies a tournament score update (game id, user id, current rank and score) from the message's
 * "result" object.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
	public class MsgRoomTournamentScore:MsgBase
	{
		public int gameId;
		public int userId;
		public int rank;//当前竞技比赛名次
		public int score;//当前竞标赛积分
		
		public MsgRoomTournamentScore(JObject obj)
		{
			JObject result = (JObject)obj.GetValue("result");
			gameId = Int(result,"gameId");
			userId = Int(result,"userId");
			rank = Int(result,"rank");
			score = Int(result,"score");


		}
	}
	
}
