/*
 * Unpacks lobby match information: isRtMatchOpen and bigPrizeTask come from the result object, and
 * each entry of an optional info array becomes a MsgLobbyMatchInfoData keyed by its rid.
 * MsgLobbyMatchInfoData simply holds rid with its start and end values as longs.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
namespace Fish
{
	public class MsgLobbyMatchInfoData
	{
		public int rid;
		public long start;
		public long end;
		public MsgLobbyMatchInfoData(int _rid,long _start,long _end)
		{
			rid = _rid;
			start = _start;
			end = _end;
		}
	}
	public class MsgLobbyMatchInfo : MsgBase
	{
		public int bigPrizeTask;
		public bool  isRtMatchOpen;//是否开放实时赛
		public Dictionary<int,MsgLobbyMatchInfoData> info = new Dictionary<int, MsgLobbyMatchInfoData>();
        public MsgLobbyMatchInfo(JObject obj)
        {

			var result = obj.GetValue("result") as JObject;
			isRtMatchOpen = Bool(result, "isRtMatchOpen", false);
			bigPrizeTask = Int(result, "bigPrizeTask", 0);
			var infoArr = result.GetValue("info") as JArray;
			if (infoArr != null) {
				for(int i = 0;i<infoArr.Count;i++){
					var infos = infoArr[i] as JObject;
					var start = Long (infos, "start", 0);
					var end = Long (infos, "end", 0);
					var rid = Int (infos, "rid", 0);
					MsgLobbyMatchInfoData data = new MsgLobbyMatchInfoData (rid, start, end);
					// Dictionary.Add throws on a repeated key, so two entries with the same rid
					// abort parsing.
					info.Add (rid, data);
				}
			} 
        }
	}
}
