/*
 * Reads level, card count, multiplier and room id from result. It records the card count under the
 * room id in cardDic, and copies allMiniGameSids only when that array is present.
 */
using System.Collections.Generic;

namespace Fish
{
	public class MsgMiniGameInfo : MsgBase
	{
		public int level;

		public int roomId;

		public int cardNum;

		public int multi;

		public List<int> allMiniGameSids = new List<int>();

		public Dictionary<int, int> cardDic = new Dictionary<int, int>();

		public MsgMiniGameInfo(Newtonsoft.Json.Linq.JObject obj)
		{
			Newtonsoft.Json.Linq.JObject obj2 = (Newtonsoft.Json.Linq.JObject)obj.GetValue("result");
			level = base.Int(obj2, "level", 0);
			cardNum = base.Int(obj2, "cardNum", 0);
			multi = base.Int(obj2, "multi", 0);
			roomId = base.Int(obj2, "roomId", 0);
			// cardDic is new for each message, so it holds exactly one entry; for example, roomId
			// 3 with cardNum 5 gives {3: 5}.
			cardDic.Add(roomId, cardNum);
			Newtonsoft.Json.Linq.JArray val = (Newtonsoft.Json.Linq.JArray)obj2.GetValue("allMiniGameSids");
			// A missing allMiniGameSids key leaves the list empty instead of throwing.
			if (val != null)
			{
				for (int i = 0; i < ((Newtonsoft.Json.Linq.JContainer)val).Count; i++)
				{
					int item = (int)val[i];
					allMiniGameSids.Add(item);
				}
			}
		}
	}
}
