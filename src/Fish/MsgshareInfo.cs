/*
 * Copies a share-info reply into same-named fields: game id, share type, status code and boss id,
 * plus the title, page, url, prefix, contents and share_res_type strings from its "result" object.
 */
using System;
using Fish;
using Newtonsoft.Json.Linq;

namespace Fish
{
	public class MsgGetShareInfo : MsgBase
	{
		public int gameId;
		public int shareType;
		public int code;
		public int bossId;
		public string title;
		public string page;

		public string url;
		public string prefix;
		public string contents;
		public string share_res_type;

		public MsgGetShareInfo(JObject msgObj)
		{
			
			var tempResult = (JObject) msgObj.GetValue("result");
			gameId = Int(tempResult, "gameId");
			shareType = Int(tempResult, "shareType");
			code = Int(tempResult, "code");
			bossId = Int(tempResult,"bossId");
			title = String(tempResult,"title");
			page = String(tempResult, "page");
			url = String(tempResult, "url");
			prefix =String(tempResult, "prefix");
			contents =String(tempResult, "contents");
			share_res_type = String(tempResult,"share_res_type");
        }
	}
}
