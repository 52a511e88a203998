/*
 * Reads an unlock notice: gameId from result, and the achievement's ids, points, title and icon
 * from result.ret. A missing result or ret throws NullReferenceException. Only the title passes
 * through Config.Str.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
	public class MsgAchievementUnlock : MsgBase
	{
		public int main_id;

		public int sub_id;

		public int gameId;

		public long active_achievement_id;

		public int achievement_point;

		public string title;

		public string icon;

		public MsgAchievementUnlock(JObject obj)
		{
			JObject result = (JObject)obj.GetValue("result");
			JObject ret = (JObject)result.GetValue("ret");
			gameId = Int(result, "gameId", 0);
			main_id = Int(ret, "main_id", 0);
			sub_id = Int(ret, "sub_id", 0);
			active_achievement_id = Long(ret, "active_achievement_id");
			achievement_point = Int(ret, "achievement_point", 0);
			title = Config.Str(String(ret, "title", ""));
			icon = String(ret, "icon", "");
		}
	}
}
