/*
 * Unpacks a mail reply: counters and the action come from the result object, then each element of
 * its msgs array becomes a Msgs record. A message with an attachment field gets one Attachment,
 * stored under the key "attachment", which carries its type and event data and a list of assets
 * with item ids as strings and counts as longs.
 */
using System;
using System.Collections.Generic;
using Fish;
using Newtonsoft.Json.Linq;
namespace Fish
{
	public class MsgMail : MsgBase
	{
		public string action;
		public int typeid;
		public int recvCnt;
		public int msgCnt;
		public int readid;
		public int code;
		public class Msgs
		{
			public int gameid;
			public string time;
			public string text;
			public string from;
			public int isRead;
			public int id;
			public int isReceived;
			public class Attachment
			{
				public string typeid;
				public string eventid;
				public int eventparam;
				public int create_time;
				public bool is_present;
				public class Assets
				{
					public string itemId;
					public long count;
				}
				public List<Assets> assets = new List<Assets>();
			}
			public Dictionary<string,Attachment> attachment = new Dictionary<string, Attachment>();
		}
		public List<Msgs> msgs = new List<Msgs>();
        public MsgMail(JObject obj)
        {

			var result = obj.GetValue("result") as JObject;
			action = String(result, "action", "");
			typeid = Int(result, "typeid", 0);
			recvCnt = Int(result, "recvCnt", 0);
			msgCnt = Int(result, "msgCnt", 0);
			readid = Int(result, "readid", 0);
			// code is given -1 as its fallback, unlike the other counters here.
			code = Int(result, "code", -1);

			var msgsArr = result.GetValue("msgs") as JArray;
			for (int i = 0; i < msgsArr.Count; i++) {
				var msgObj = msgsArr[i] as JObject;
				Msgs temp = new Msgs ();
				temp.time = String (msgObj, "time", "");
				temp.text = String (msgObj, "text", "");
				temp.gameid = Int (msgObj, "gameid", 0);
				temp.from = String (msgObj, "from", "");
				// isRead and isReceived are kept as integers with fallback -1, not as booleans.
				temp.isRead = Int (msgObj, "isRead", -1);
				temp.id = Int (msgObj, "id", 0);
				temp.isReceived = Int (msgObj, "isReceived", -1);
				// Messages without an attachment field leave the attachment dictionary empty; it
				// never holds more than the one key "attachment".
				if (msgObj ["attachment"] != null) {
					var attachObj = msgObj.GetValue ("attachment") as JObject;
					Msgs.Attachment attach = new Msgs.Attachment ();
					attach.typeid = String (attachObj, "typeid", "");
					attach.eventid = String (attachObj, "eventid", "");
					attach.eventparam = Int (attachObj, "eventparam", 0);
					attach.create_time = Int (attachObj, "create_time", 0);
					attach.is_present = Bool (attachObj, "is_present", false);
					var assetsArr = attachObj.GetValue ("assets") as JArray;
					for (int j = 0; j < assetsArr.Count; j++) {
						var assetObj = assetsArr[j] as JObject;
						Msgs.Attachment.Assets asset = new Msgs.Attachment.Assets ();
						asset.itemId = String (assetObj, "itemId", "");
						// count is read as a long, unlike the int counts elsewhere in this reply.
						asset.count = Long (assetObj, "count", 0);
						attach.assets.Add (asset);
					}
					temp.attachment.Add ("attachment", attach);
				}
				msgs.Add (temp);
			}
        }
	}
}
