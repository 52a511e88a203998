/*
 * The constructor ignores its payload, so the message carries no data.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
	public class MsgAchievementOpen : MsgBase
	{
		public MsgAchievementOpen(JObject obj)
		{
		}
	}
}
