/*
 * Unpacks a tournament ranking update: game id, len and loc, plus a "ranks" array whose rows are
 * positional arrays [index, rank, score] copied into UpdateRMRank entries.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
	public class MsgRoomTournamentRank:MsgBase
	{
		public int gameId;
		public int len;
		public int loc;
		
		public List<UpdateRMRank> rankList;
		public MsgRoomTournamentRank(JObject obj)
		{
			JObject result = (JObject)obj.GetValue("result");
			gameId = Int(result,"gameId");
			len = Int(result,"len");
			loc = Int(result,"loc");

			JArray ranks= (JArray) result.GetValue("ranks");
			rankList = new List<UpdateRMRank>();
			for (int i = 0; i < ranks.Count; i++)
			{
				JArray rankInfo= (JArray) ranks[i];
				var rankData = new UpdateRMRank();
				rankData.index = (int) rankInfo[0];
				rankData.rank = (int) rankInfo[1];
				rankData.score = (int) rankInfo[2];
				rankList.Add(rankData);
			}
			
		}

		/// <summary>
		/// Holds one row of the ranking update and is filled only from the positional array above.
		/// </summary>
		public class UpdateRMRank
		{
			public int index;
			public int rank;
			public int score;
		}
	}
}
