/*
 * A shared instance holds nian-monster event data: status, remaining time, HP values, open times,
 * rank entries keyed by string, and reward descriptions keyed by string. Destory resets status and
 * the per-stage and rank collections. InitNianRewards stores the dictionary it is given.
 */
using System.Collections.Generic;

namespace Fish
{
    public class NianReward
    {
        public string pic;
        public string desc;
    }
    public class NianMonster
    {
        public static NianMonster inst = new NianMonster();

        public int bigNianOpen; //开启年兽模式魔鱼
        public int bigNianStat;
        public int bigNianLeftTs;
        public string bigNianVersion;
        public long bigNianHp;
        public string nextTime;

        public long totalHp;
        public string openTime;
        public List<string> openDateList;
        public Dictionary<string, MsgBigMonsterRankInfo.RankInfo> bigMonsterRanks;
        public Dictionary<string, List<NianReward>> nianRewards;
        public List<long> stageHpInfo = new List<long>();
        public List<string> ransKeyList = new List<string>();

        /// <summary>
        /// Leaves bigNianOpen, the HP fields, open times and nianRewards untouched. bigMonsterRanks
        /// is null-checked because nothing in this class creates it.
        /// </summary>
        public void Destory()
        {
            //清理数据
            bigNianStat = 0;
            bigNianLeftTs = 0;
            bigNianVersion = "";

            stageHpInfo.Clear();

            ransKeyList.Clear();

            if (bigMonsterRanks != null)
                bigMonsterRanks.Clear();
        }

        public void InitNianRewards(Dictionary<string, List<NianReward>> nianReward)
        {
            nianRewards = nianReward;
        }
    }
}
