/*
 * Parses the server replies of the big monster event, from the entry warning and hp updates
 * through death, the final ranking, reward claims, per-period rankings, the player's event info,
 * the countdown notice and the table state. Each constructor starts from the result object of its
 * reply and copies values into public fields. Reward entries become item ids from their name:
 * MsgBigMonsterLoseHp gives user:chip and user:diamond the ids 1 and 2, while
 * MsgBigMonsterGetReward parses every name by its ':1' suffix. The nested RankInfo types in
 * MsgBigMonsterEnd and MsgBigMonsterRankInfo are separate classes with different fields.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{

    /// <summary>
    /// 大怪兽入场警告
    /// </summary>
    public class MsgBigMonsterNearEnd : MsgBase
    {
        public int userId;
        public int gameId; //年兽项目id,参照2011 大年兽
        /// <summary>
        /// userId and gameId are the only fields read from this warning.
        /// </summary>
        public MsgBigMonsterNearEnd(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            userId = Int(result, "userId");
            gameId = Int(result, "gameId");
        }
    }

    /// <summary>
    /// 大怪兽当前血量
    /// </summary>
    public class MsgBigMonsterCoHp : MsgBase
    {
        public long currentHp;
        public int gameId;
        public MsgBigMonsterCoHp(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            // currentHp is read with Long, so it keeps values beyond int range, unlike most fields
            // in these parsers.
            currentHp = Long(result, "currentHp");
            gameId = Int(result, "gameId");
        }
    }
    /// <summary>
    /// 年兽打怪
    /// </summary>
    public class MsgBigMonsterLoseHp : MsgBase
    {
        public int gameId;
        public long catchUserId;//2	鱼被优先捕获的玩家id
        public long lose;//80	当前减少的hp
        public int fishId;//198	死亡鱼类id
        public long leftHp;//7404938	剩余的hp
        /// <summary>
        /// rewards sums counts per item id, so repeated names collapse into one entry, while
        /// _rewards keeps every entry in array order.
        /// </summary>
        public Dictionary<int, int> rewards;//排名奖励
        public List<MsgCommonItem> _rewards = new List<MsgCommonItem>();
        public MsgBigMonsterLoseHp(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            gameId = Int(result, "gameId");
            catchUserId = Long(result, "catchUserId");
            // lose is a long but is read through Int, so it carries only int-range values.
            lose = Int(result, "lose");
            fishId = Int(result, "fishId");
            leftHp = Long(result, "leftHp");
            rewards = new Dictionary<int, int>();

            //bigNianRanks
            JArray bigNianRanks = (JArray)result.GetValue("rewards");
            // The rewards array is required; when it is missing bigNianRanks is null and the Count
            // access throws.
            for (int i = 0; i < bigNianRanks.Count; i++)
            {
                JObject item = (JObject)bigNianRanks[i];
                int count = Int(item, "count");
                int itemId;
                // Chip and diamond map to ids 1 and 2 here, not 101 and 102 as in the Ballinko
                // parsers. Any other name takes the number after the first ':1', so 'item:1234'
                // gives 234, and a name without ':1' throws.
                if (String(item, "name").Equals("user:chip"))
                {
                    itemId = 1;
                }
                else if (String(item, "name").Equals("user:diamond"))
                {
                    itemId = 2;
                }
                else
                {
                    itemId = int.Parse(String(item, "name").Split(new string[] {":1"}, System.StringSplitOptions.None)[1]);
                }
                
                // Example: chip entries with counts 5 and 3 end as rewards[1] = 8, while _rewards
                // holds two items with counts 5 and 3.
                if (rewards.ContainsKey(itemId))
                    rewards[itemId] += count;
                else
                    rewards.Add(itemId, count);
                
                var mci = new MsgCommonItem();
                mci.itemId = itemId; //奖励id
                mci.itemCount = count;
                _rewards.Add(mci);
            }
        }
    }
    
    /// <summary>
    /// 大怪兽死亡
    /// </summary>
    public class MsgBigMonsterDead : MsgBase
    {
        public int userId;
        public int catchUserId;
        public int gameId; //年兽项目id,参照2011 大年兽
        public string startDate;//20210223 开始日期
        public string endDate;//20210228 截止日期
        public string nextTs;//下次开启年兽的时间戳	1614131246241
        public int mineDamage;
        public int fishId;
        public int hasShareBuff;
        public MsgBigMonsterDead(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
        }
    }

    /// <summary>
    /// 大怪兽结束
    /// </summary>
    public class MsgBigMonsterEnd : MsgBase
    {
        public int catchUserId;
        public int fishId;
        public int gameId;
        public string nextTs;
        public int mineDamage;
        public string startDate;
        public string endDate;
        public int hasShareBuff;
        public RankInfo rankInfo;
        /// <summary>
        /// RankInfo and RankStruct mirror the rankInfo object and its rank array, and are filled
        /// only by this constructor.
        /// </summary>
        public class RankInfo
        {
            public int catchUserId;
            public string catchUserName;
            public int catchUserVipLevel;
            public List<RankStruct> rankList;
            public class RankStruct
            {
                public string userName;
                public string userIcon;
                public int vip_level;
                public int userId;
                public int damage;
            }
        }
        public MsgBigMonsterEnd(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            fishId = Int(result, "fishId");
            gameId = Int(result, "gameId");
            hasShareBuff = Int(result, "hasShareBuff");
            mineDamage = Int(result, "mineDamage");
            nextTs = String(result, "nextTs");
            startDate = String(result, "startDate");
            endDate = String(result, "endDate");
            // The top-level catchUserId and rankInfo.catchUserId come from different JSON objects
            // and are stored separately.
            catchUserId = Int(result, "catchUserId");

            // rankInfo and its rank array are required; a missing one is null and the next access
            // on it throws.
            JObject info = (JObject)result.GetValue("rankInfo");
            rankInfo = new RankInfo();
            rankInfo.catchUserId = Int(info, "catchUserId");
            rankInfo.catchUserVipLevel = Int(info, "catchUserVipLevel");
            rankInfo.catchUserName = String(info, "catchUserName");
            rankInfo.rankList = new List<RankInfo.RankStruct>();

            JArray ranks = (JArray)info.GetValue("rank");
            // rankList keeps the server order of the rank array; nothing here sorts it by damage.
            for (int i = 0; i < ranks.Count; i++)
            {
                JObject r = (JObject)ranks[i];
                RankInfo.RankStruct rs = new RankInfo.RankStruct();
                rs.userName = String(r, "userName");
                rs.userIcon = String(r, "userIcon");
                rs.vip_level = Int(r, "vip_level");
                rs.userId = Int(r, "userId");
                rs.damage = Int(r, "damage");
                rankInfo.rankList.Add(rs);
            }
        }
    }

    /// <summary>
    /// 大年兽领取物品
    /// </summary>
    public class MsgBigMonsterGetReward : MsgBase
    {
        public int userId;
        public int code;//领取状态 0：成功 ; 1：失败，可领奖次数为 0;	2：失败，可领奖次数与领取次数之和> 5
        public List<MsgGiftItem> rewards;
        public MsgBigMonsterGetReward(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            userId = Int(result, "userId");
            code = Int(result, "code");
            rewards = new List<MsgGiftItem>();
            // rewards must be present. There is no special case for chip or diamond, so every name
            // has to contain ':1' followed by digits ('item:1234' gives 234), or the Split
            // indexing or int.Parse throws.
            JArray bigNianRanks = (JArray)result.GetValue("rewards");
            for (int i = 0; i < bigNianRanks.Count; i++)
            {
                JObject item = (JObject)bigNianRanks[i];
                int count = Int(item, "count");
                int itemId = int.Parse(String(item, "name").Split(new string[] {":1"}, System.StringSplitOptions.None)[1]);
                MsgGiftItem mgi = new MsgGiftItem(itemId, count, -1);
                rewards.Add(mgi);

            }
            
        }
    }
    /// <summary>
    /// 大年兽排行信息
    /// </summary>
    public class MsgBigMonsterRankInfo : MsgBase
    {
        public int userId;

        public int gameId;
        /// <summary>
        /// _bigMonsterRanksKey records the period keys in the order they appear in rankInfo, since
        /// Dictionary enumeration order is not guaranteed.
        /// </summary>
        public List<string> _bigMonsterRanksKey;
        public Dictionary<string, RankInfo> bigMonsterRanks;//排名奖励
        public class RankInfo
        {
            public int catchUserId;
            public string catchUserName;
            public int catchUserVipLevel;
            public List<RankData> ranks;
            public class RankData
            {
                public string userName;
                public string userIcon;
                public int vip_level;
                public int userId;
                public int damage;
                public int hasShareBuff;
            }
            
        } 
        /// <summary>
        /// Parses rankings for one or more periods; each period carries its own catcher and its own
        /// damage list.
        /// </summary>
        public MsgBigMonsterRankInfo(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            userId = Int(result, "userId");
            gameId = Int(result, "gameId");
            //排名信息里可能包含多个时间段的信息，根据具体请求断定，年兽时间段如下 20210301_20210301,20210302_20210302,20210303_20210303,20210304_20210304,20210305_20210305,20210306_20210306
            //rankInfo
            bigMonsterRanks = new Dictionary<string, RankInfo>();
            _bigMonsterRanksKey = new List<string>();
            // Each property of rankInfo is one period: its name becomes the key and its value
            // becomes the RankInfo for that period.
            foreach (KeyValuePair<string, JToken> o in (JObject)result.GetValue("rankInfo"))
            {
                var key = o.Key;
                _bigMonsterRanksKey.Add(key);
                
                JObject dataObject = (JObject) o.Value;

                // catchUserId is read before the name because its value decides which JSON shape
                // catchUserName has.
                RankInfo ri = new RankInfo();
                ri.catchUserId = Int(dataObject, "catchUserId");
                ri.catchUserVipLevel = Int(dataObject, "catchUserVipLevel");
                // With a non-zero catcher, only element 0 of the catchUserName array is used, and
                // an empty array leaves catchUserName null.
                if(ri.catchUserId!=0)
                {
                    JArray ja = (JArray) dataObject["catchUserName"];
                    if (ja.Count > 0)
                    {
                        // catchUserId为0的时候，json是 "catchUserName": "" ；catchUserId不为0的时候，反而是 "catchUserName": [],JArray转换报错。需要判断
                        ri.catchUserName = (string) ja[0];
                    }
                }
                else
                {
                    ri.catchUserName = String(dataObject, "catchUserName");
                }
                ri.ranks = new List<RankInfo.RankData>();
                //ranks

                //排名信息里可能包含多个时间段的信息，根据具体请求断定，年兽时间段如下 20210301_20210301,20210302_20210302,20210303_20210303,20210304_20210304,20210305_20210305,20210306_20210306
                JArray ranks = (JArray)dataObject.GetValue("rank");
                // rank is required in each period object; the list keeps server order.
                for (int i = 0; i < ranks.Count; i++)
                {
                    JObject r = (JObject)ranks[i];
                    RankInfo.RankData rd = new RankInfo.RankData();
                    rd.userIcon = String(r, "userIcon");
                    rd.userName = String(r, "userName");
                    rd.vip_level = Int(r, "vip_level");
                    rd.userId = Int(r, "userId");
                    rd.hasShareBuff = Int(r, "hasShareBuff");
                    rd.damage = Int(r, "damage");
                    ri.ranks.Add(rd);
                }
                // The key is added to the list and the dictionary in the same pass, so
                // _bigMonsterRanksKey and bigMonsterRanks stay in step.
                bigMonsterRanks.Add(key,ri);
            }
            
            

        }
    }
    
    /// <summary>
    /// 大年兽  用户年兽信息
    /// </summary>
    public class MsgBigMonsterInfo : MsgBase
    {
        public int userId;
        public int code; //0：已开启年兽活动，1：当前玩家未开启年兽抽水 2：年兽未开启
        public int gameId; //年兽项目id,参照2011 大年兽
        public string startDate;//20210223 开始日期
        public string endDate;//20210228 截止日期
        public List<string> dayList;
        public MsgBigMonsterInfo(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            userId = Int(result, "userId");
            gameId = Int(result, "gameId");
            code = Int(result, "code");
            startDate = String(result, "startDate");
            endDate = String(result, "endDate");
            dayList = new List<string>();
            // dayList is required, and a missing array makes Count throw; each element is stored
            // via ToString, so numbers and strings alike become text.
            JArray jArray = (JArray)result.GetValue("dayList");
            for (int i = 0; i < jArray.Count; i++)
            {
                dayList.Add(jArray[i].ToString());
            }
        }
    }

    /// <summary>
    /// 大年兽预告
    /// </summary>
    public class MsgBigMonsterReady : MsgBase
    {
        public int userId;
        public int leftTs;
        public int gameId; //年兽项目id,参照2011 大年兽
        public string bigNianVersion;
        /// <summary>
        /// Copies userId, gameId, leftTs and bigNianVersion from result and nothing else.
        /// </summary>
        public MsgBigMonsterReady(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            userId = Int(result, "userId");
            gameId = Int(result, "gameId");
            leftTs = Int(result, "leftTs");
            bigNianVersion = String(result, "bigNianVersion");
        }
    }
    /// <summary>
    /// 大年兽活动开启
    /// </summary>
    public class MsgBigMonsterTableInfo : MsgBase
    {
        public int bigNianOpen;	                
        public int bigNianStat;                    
        public int bigNianLeftTs;                 
        public string bigNianVersion;            
        public long bigNianHp;
        /// <summary>
        /// stageHpInfo is created at declaration, so it is an empty list rather than null when the
        /// server omits the array.
        /// </summary>
        public List<long> stageHpInfo = new List<long>();
        public MsgBigMonsterTableInfo(JObject obj)
        {
            // bigNianHp uses Long, so it holds values beyond int range, while the three status
            // fields use Int.
            JObject result = (JObject)obj.GetValue("result");
            bigNianOpen = Int(result, "bigNianOpen");
            bigNianStat = Int(result, "bigNianStat", -1);
            bigNianLeftTs = Int(result, "bigNianLeftTs");	
            bigNianVersion = String(result, "bigNianVersion");	
            bigNianHp = Long(result, "bigNianHp");    
            //服务器下发出现阶段 每降低 10% 对应的数值
            JArray jArray = (JArray)result.GetValue("stageHpInfo");
            // Unlike MsgBigMonsterStart, a missing stageHpInfo array is tolerated here.
            if (jArray != null)
            {
                for (int i = 0; i < jArray.Count; i++)
                {
                    long o = (long) jArray[i];
                    stageHpInfo.Add(o);
                }
            }
        }
    }
}
