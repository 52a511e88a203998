/*
 * Reads the seat, reason, card and multiplier integers from result. It fills reward, reward1 and
 * reward2 only when their keys exist in that object.
 */
using System.Collections.Generic;

namespace Fish
{
	public class MsgMiniGameStart : MsgBase
	{
		public int gameId;

		public int seatId;

		public int reason;

		public int cardId;

		public int multi;

		/// <summary>
		/// Stays null when the reward key is absent, so any reader must check for null before using
		/// it.
		/// </summary>
		public List<int> reward;

		/// <summary>
		/// Also stays null when the reward1 key is absent.
		/// </summary>
		public List<int> reward1;

		public int reward2;

		public MsgMiniGameStart(Newtonsoft.Json.Linq.JObject obj)
		{
			Newtonsoft.Json.Linq.JObject jObject = (Newtonsoft.Json.Linq.JObject)obj.GetValue("result");
			gameId = base.Int(jObject, "gameId", 0);
			seatId = base.Int(jObject, "seatId", 0);
			reason = base.Int(jObject, "reason", 0);
			cardId = base.Int(jObject, "cardId", 0);
			multi = base.Int(jObject, "multi", 0);
			if (jObject["reward"] != null)
			{
				Newtonsoft.Json.Linq.JArray val = (Newtonsoft.Json.Linq.JArray)jObject.GetValue("reward");
				reward = new List<int>();
				for (int i = 0; i < ((Newtonsoft.Json.Linq.JContainer)val).Count; i++)
				{
					reward.Add((int)val[i]);
				}
			}
			if (jObject["reward1"] != null)
			{
				Newtonsoft.Json.Linq.JArray val2 = (Newtonsoft.Json.Linq.JArray)jObject.GetValue("reward1");
				reward1 = new List<int>();
				for (int j = 0; j < ((Newtonsoft.Json.Linq.JContainer)val2).Count; j++)
				{
					reward1.Add((int)val2[j]);
				}
			}
			// When reward2 is absent, the field keeps its int default of 0, the same value a
			// message that sends 0 would produce.
			if (jObject["reward2"] != null)
			{
				reward2 = base.Int(jObject, "reward2", 0);
			}
		}
	}
}
