/*
 * Unpacks the end-of-tournament result: own rank, score, table rank and next start time. It then
 * reads a ranking list in which each row is a bare JSON array read by position.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
	public class MsgRoomTournamentEnd:MsgBase
	{
		public int gameId;
		public int rank;//当前竞技比赛名次
		public int score;//当前竞标赛积分
		public int tableRank;//当前比赛桌位名次
		public string nextTime;//下一场比赛开始时间

		public List<RMRankData> rankList;//当前比赛的积分榜 里面会包含自己
		public MsgRoomTournamentEnd(JObject obj)
		{
			JObject result = (JObject)obj.GetValue("result");

			gameId = Int(result,"gameId");
			score = Int(result,"score");
			tableRank = Int(result,"tableRank");
			nextTime = String(result,"nextTime");
			rank = Int(result,"rank");

			JArray ranks= (JArray) result.GetValue("rankList");
			rankList = new List<RMRankData>();
			for (int i = 0; i < ranks.Count; i++)
			{
				// Row layout is [rank, id, score, myId]: id is cast to string and the rest to int,
				// and a shorter row throws.
				JArray rankInfo= (JArray) ranks[i];
				RMRankData rankData = new RMRankData();
				rankData.rank = (int) rankInfo[0];
				rankData.id = (string) rankInfo[1];
				rankData.score = (int) rankInfo[2];
				rankData.myId = (int) rankInfo[3];
				rankList.Add(rankData);
			}

		}
	}
}
