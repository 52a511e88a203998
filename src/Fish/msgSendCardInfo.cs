/*
 * Reads a card message: game id, user id, status code and the "cards" array, whose entries are
 * each cast to int and appended to cardIds in order.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
	public class MsgSendCardInfo : MsgBase
	{
		public int gameId;
		public int userId;

		public int code;
		public List<int> cardIds = new List<int>();
//消息内容	{"class":"msgSendCardInfo","success":true,"result":{"gameId":1,"userId":123333,"cards":[102,2,9]}}

		public MsgSendCardInfo(JObject obj)
		{
			var result = (JObject)obj.GetValue("result");
			gameId = Int(result,"gameId");
			userId = Int(result, "userId");
			code =  Int(result, "code");
			var cards = (JArray)result.GetValue("cards") ;
			for (int i = 0; i < cards.Count; i++)
			{
				cardIds.Add((int) cards[i]);
			}
		}
	}
}
