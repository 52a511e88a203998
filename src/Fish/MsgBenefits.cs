/*
 * Holds five benefit message classes. MsgBenefitsUseUp ignores its payload, and the other four
 * each copy one to four integers from the result object.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
	public class MsgBenefitsUseUp : MsgBase
	{
		public MsgBenefitsUseUp(JObject obj)
		{
		}
	}

	public class MsgBenefitsGet : MsgBase
	{
		public int reason;

		public int userId;

		public int chip;

		public MsgBenefitsGet(JObject obj)
		{
			JObject result = (JObject)obj.GetValue("result");
			reason = Int(result, "reason", 0);
			userId = Int(result, "userId", 0);
			chip = Int(result, "chip", 0);
		}
	}

	public class MsgBenefitsLeftTime : MsgBase
	{
		public int left;

		public MsgBenefitsLeftTime(JObject obj)
		{
			JObject result = (JObject)obj.GetValue("result");
			left = Int(result, "left", 0);
		}
	}

	public class MsgBenefitsYesterday : MsgBase
	{
		public int userId;

		public int chip;

		public MsgBenefitsYesterday(JObject obj)
		{
			JObject result = (JObject)obj.GetValue("result");
			userId = Int(result, "userId", 0);
			chip = Int(result, "chip", 0);
		}
	}

	public class MsgBenefitsCountDown : MsgBase
	{
		public int cdLeftTime;

		public int gainChips;

		public int leftTimes;

		public int userId;

		public MsgBenefitsCountDown(JObject obj)
		{
			JObject result = (JObject)obj.GetValue("result");
			// The seconds value comes from the key spelled senconds. These four calls use the
			// two-argument Int overload, with no explicit third value.
			cdLeftTime = Int(result, "senconds");
			gainChips = Int(result, "sendChips");
			leftTimes = Int(result, "leftTimes");
			userId = Int(result, "userId");
		}
	}
}
