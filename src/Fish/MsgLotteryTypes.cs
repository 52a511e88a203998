/*
 * Reads the result object's openType string into lotteryType, with fallback empty string.
 */
using System;
using Fish;
using Newtonsoft.Json.Linq;
namespace Fish
{
	public class MsgLotteryTypes : MsgBase
	{
		public string lotteryType;
        public MsgLotteryTypes(JObject jobj)
        {

			var result = jobj.GetValue("result") as JObject;
			lotteryType = String(result, "openType", "");
		
        }
	}
}
