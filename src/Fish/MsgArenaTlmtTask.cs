/*
 * Copies gameId, action, taskId, score and timeLong directly from the result object, with no
 * nested objects or lists.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
	public class MsgArenaTlmtTask : MsgBase
	{
		public int gameId;

		public string action;

		public int taskId;

		public int score;

		public int timeLong;

		public MsgArenaTlmtTask(JObject obj)
		{
			JObject result = (JObject)obj.GetValue("result");
			gameId = Int(result, "gameId", 0);
			action = String(result, "action", "");
			taskId = Int(result, "taskId", 0);
			score = Int(result, "score", 0);
			timeLong = Int(result, "timeLong", 0);
		}
	}
}
