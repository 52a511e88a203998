/*
 * Copies the user id, game id, remaining count and code integers from the result object into
 * same-named fields.
 */
namespace Fish
{
	public class MsgMbPrmtUse : MsgBase
	{
		public int userId;

		public int gameId;

		public int code;

		public int remain;

		public MsgMbPrmtUse(Newtonsoft.Json.Linq.JObject obj)
		{
			Newtonsoft.Json.Linq.JObject obj2 = (Newtonsoft.Json.Linq.JObject)obj.GetValue("result");
			userId = base.Int(obj2, "userId", 0);
			gameId = base.Int(obj2, "gameId", 0);
			remain = base.Int(obj2, "remain", 0);
			code = base.Int(obj2, "code", 0);
		}
	}
}
