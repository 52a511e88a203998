/*
 * Copies the integer fields of an arena match result straight from the result object. reason is
 * read first, and it is the only field passed -1 rather than 0 as the third argument to Int.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
	public class MsgArenaMatchResult : MsgBase
	{
		public int gameId;

		public int roomId;

		public int rank;

		public int score;

		public int vipAdd;

		public int weaponAdd;

		public int artifactAdd;

		public int totalScore;

		public int topScore;

		public int reason;

		public MsgArenaMatchResult(JObject obj)
		{
			JObject result = (JObject)obj.GetValue("result");
			reason = Int(result, "reason", -1);

            gameId = Int(result, "gameId", 0);
			roomId = Int(result, "roomId", 0);
			rank = Int(result, "rank", 0);
			score = Int(result, "score", 0);
			vipAdd = Int(result, "vipAdd", 0);
			weaponAdd = Int(result, "weaponAdd", 0);
			artifactAdd = Int(result, "artifactAdd", 0);
			totalScore = Int(result, "totalScore", 0);
			topScore = Int(result, "topScore", 0);
		}
	}
}
