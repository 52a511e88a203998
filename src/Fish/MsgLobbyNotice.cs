/*
 * Reads the notice string from the result object; when result is absent, notice stays empty.
 */
using System;
using Fish;
using Newtonsoft.Json.Linq;
namespace Fish
{
	public class MsgLobbyNotice : MsgBase
	{
		public string notice = "";
		public MsgLobbyNotice(JObject obj)
		{
			var result = obj.GetValue("result") as JObject;
			if (result != null) {
				notice = String(result, "notice", "");
			}
		}
	}
}
