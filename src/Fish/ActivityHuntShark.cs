/*
 * Shared state for the shark-hunt activity: boss hit points, today's damage ranking, yesterday's
 * ranking, hero rankings, and the player's own rank and score. ChangeData keeps the torpedo count
 * in step with item-change messages for the local user. It notifies listeners through the event
 * center.
 */
using System.Collections.Generic;

namespace Fish
{
    public class ActivityHuntShark
    {
        public class HurtItem
        {
            public int rank;
            public string itemIcon;
            public int itemCount;
            public string userName;
            public int score;
        }

        public static ActivityHuntShark inst = new ActivityHuntShark();

        public int can_get_bfirecracker;

        //鱼类掉落关联渔具相关数据
        public Dictionary<string, int> vipPrivilege = new Dictionary<string, int>();
        public Dictionary<string, int> fishDrop = new Dictionary<string, int>();

        public bool isReceived;     // 是否达到最高累计奖励
        public int torpedo; //鱼雷道具
        public int fullHp;  // boss 总血量

        public int currHp; //当前血量
        public int month;
        public int day;
        public int maxHurt; // 本日最大伤害
        public int rank; // 排名
        public string date; //统计的日期
        public List<HurtItem> hurtItems = new List<HurtItem>(); // 最大伤害奖励排名
        public List<HurtItem> yesterday = new List<HurtItem>(); // 昨日排名
        public List<MsgSeckillingRank.RankRewardClass> heroItems = new List<MsgSeckillingRank.RankRewardClass>();
        /// <summary>
        /// Unlike the other lists, heros is not initialized, so it stays null until assigned.
        /// </summary>
        public List<MsgSeckillingRank.RankDataClass> heros;
        public int myRank;
        public int myScore;
        public int hitCount;// 累计击杀boss次数

        /// <summary>
        /// Ignores messages meant for other users. It scans the changed item counts, stores the
        /// value of the 3122 entry as the new total and fires update_new_year_data once. The break
        /// only ends the scan early, because a dictionary key can appear only once.
        /// </summary>
        public void ChangeData(MsgChg msg)
        {
            if (msg.userId != Me.userId)
            {
                return;
            }
            Dictionary<int, int> itm = msg.itm;
            if (itm.Count > 0)
            {
                foreach (var kv in itm)
                {
                    if (kv.Key == 3122)//鱼雷道具
                    {
                        torpedo = kv.Value;
                        EventCenter.Trigger("update_new_year_data");
                        break;
                    }
                }
            }
        }
    }
}
