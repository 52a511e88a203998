/*
 * Unpacks a lobby ranking reply into a list of tabs, one per element of the result object's tabs
 * array. Each tab records its rankId, issueNum and name, the type labels, the caller's own rank
 * and score, and a RankDatas entry for every element of rankDatas with its nested detail. Several
 * single-object fields are stored in dictionaries under one fixed key each, so readers look them
 * up by that key.
 */
using System;
using System.Collections.Generic;
using Fish;
using Newtonsoft.Json.Linq;
namespace Fish
{
	public class MsgLobbyRanking : MsgBase
	{
		public int gameId;
		public int userId;
		public string rankKey;
		public class Tabs
		{
			public string rankId;
			public string issueNum;
			public string name;
			public class RankDatas
			{
				public int rank;
				public string rankPic;
				public int userId;
				public Dictionary<string,Detail> detail = new Dictionary<string, Detail>();
				public class Detail{public string name;public string headUrl;public int uLv;public int vipLv;public string rankValue;}
			}
			public List<RankDatas> rankDatas = new List<RankDatas>();
			public Dictionary<string,string> type = new Dictionary<string, string>();
			public Dictionary<string,Myself> myself = new Dictionary<string, Myself>();
			public class Myself{public int rank;public string score;}
		}
		public List<Tabs> tabs = new List<Tabs>();
        public MsgLobbyRanking(JObject obj)
        {

			var result = obj.GetValue("result") as JObject;
			gameId = Int(result, "gameId", 0);
		
			userId = Int(result, "userId", 0);
		
			rankKey = String(result, "rankKey", "");
		
			var tabsArr = result.GetValue("tabs") as JArray;
			for (int i = 0; i < tabsArr.Count; i++) {
				var tab = tabsArr[i] as JObject;
				Tabs temp = new Tabs ();
				temp.rankId = String(tab,"rankId","");
				temp.issueNum = String(tab,"issueNum","");
				temp.name = String(tab,"name","");
				var arrtype = tab.GetValue("type") as JObject;
				// type holds exactly the two keys rankValueIcon and typeName, filled from the
				// nested type object.
				temp.type.Add("rankValueIcon",String (arrtype, "rankValueIcon", ""));
				temp.type.Add("typeName",String (arrtype, "typeName", ""));
				var myself = tab.GetValue("myself") as JObject;
				Tabs.Myself mToken = new Tabs.Myself();
				mToken.rank = Int (myself, "rank", 0);
            	mToken.score = String (myself, "score", "");
				// myself holds one entry under the key "myself"; a new Tabs for each iteration
				// keeps Add from meeting a duplicate key.
				temp.myself.Add("myself",mToken);
				var rankDatas = tab.GetValue("rankDatas") as JArray;
				for (int j = 0; j < rankDatas.Count; j++) {
					var rankdata = rankDatas[j] as JObject;
					Tabs.RankDatas rToken = new Tabs.RankDatas();
		            rToken.rank = Int (rankdata, "rank", 0);
		            rToken.rankPic = String (rankdata, "rankPic", "");
		            rToken.userId = Int (rankdata, "userId", 0);
					var arrtype_ = rankdata.GetValue("detail") as JObject;
					Tabs.RankDatas.Detail dToken = new Tabs.RankDatas.Detail();
					dToken.name = String (arrtype_, "name", "");
					dToken.headUrl = String (arrtype_, "headUrl", "");
					dToken.rankValue = String (arrtype_, "rankValue", "");
					dToken.uLv = Int (arrtype_, "uLv", 0);
					dToken.vipLv = Int (arrtype_, "vipLv", 0);
					// detail likewise holds a single Detail under the key "detail", in a fresh
					// dictionary for each RankDatas.
					rToken.detail.Add ("detail", dToken);
		            temp.rankDatas.Add(rToken);
				}
				tabs.Add (temp);
			}
        }
	}
}
