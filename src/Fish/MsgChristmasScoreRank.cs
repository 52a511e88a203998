/*
 * Reads a score leaderboard from "result". The user's own score and rank come from
 * rankInfo.mineRank into myRank. Each element of rankInfo's inner "rankInfo" array becomes a
 * RankData in ranks, in array order. Both the object and the array must be present, since neither
 * lookup is null-checked.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    public class MsgChristmasScoreRank : MsgBase
    {
        public int userId;
        public int gameId;
        public RankInfo rankInfo;
        public MsgChristmasScoreRank(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            this.userId = Int(result, "userId");
            this.gameId = Int(result, "gameId");
            this.rankInfo = new RankInfo();
            this.rankInfo.myRank = new RankInfo.MyRank();

            // The JSON object "rankInfo" holds both "mineRank" and an array that is also named
            // "rankInfo".
            JObject rankInfo = (JObject)result.GetValue("rankInfo");
            JObject mineRank = (JObject)rankInfo.GetValue("mineRank");
            this.rankInfo.myRank.score = Int(mineRank, "score");
            this.rankInfo.myRank.rank = Int(mineRank, "rank");

            // ranks is always a fresh list, empty when the array is empty.
            this.rankInfo.ranks = new List<RankInfo.RankData>();
            JArray rank = (JArray)rankInfo.GetValue("rankInfo");
            for (int i = 0; i < rank.Count; i++)
            {
                JObject item = (JObject)rank[i];
                RankInfo.RankData data = new RankInfo.RankData()
                {
                    userName = String(item,"userName"),
                    userIcon = String(item, "userIcon"),
                    vip_level = Int(item, "vip_level"),
                    uid = Int(item, "uid"),
                    score = Int(item, "score")
                }; 
                this.rankInfo.ranks.Add(data); 
            }
        }

        /// <summary>
        /// myRank and ranks are set only by the constructor above. A RankInfo made elsewhere with
        /// new has both null.
        /// </summary>
        public class RankInfo
        {
            public class RankData
            {
                public string userName;
                public string userIcon;
                public int vip_level;
                public int uid;
                public int score;
            }

            public class MyRank
            {
                public int score;
                public int rank;
            }
            public MyRank myRank;
            public List<RankData> ranks;
        }

    }
}
