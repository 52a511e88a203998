/*
 * Reads an invite-reward message by copying game id, status code, gift id, number of invitees,
 * seat id, sender name and reward type from same-named keys of its "result" object.
 */
namespace Fish
{
	public class MsgInviteRewardInfo : MsgBase
	{
		public int gameId;
		public int code;
		public int giftId;
		public int inviteesNum;
		public int seatId;
		public string fromUserName;

		public string rewardType;

		public MsgInviteRewardInfo(Newtonsoft.Json.Linq.JObject msgObj)
		{
			var tempResult = (Newtonsoft.Json.Linq.JObject) msgObj.GetValue("result");
			gameId = Int(tempResult, "gameId");
			code = Int(tempResult, "code");
			giftId = Int(tempResult, "giftId");
			inviteesNum = Int(tempResult, "inviteesNum");
			seatId = Int(tempResult, "seatId");
			fromUserName = String(tempResult, "fromUserName");
			rewardType = String(tempResult, "rewardType");
		}
	}
}
