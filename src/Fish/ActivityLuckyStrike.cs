/*
 * Shared holder for the lucky-strike draw: the activity date, free-draw availability and its wait
 * time, the prize items, the ranking list and the player's own rank entry.
 */
using System.Collections.Generic;

namespace Fish
{
    public class ActivityLuckyStrike
    {
        public class Item
        {
            public string name;
            public string desc;
            public string title;
            public string icon;
            public int count;
        }
        public class RankItem
        {
            public int rank;
            public string head;
            public string name;
            public int vip;
            public int score;

            public string itemIcon;
            public int itemCount;
        }
        public static ActivityLuckyStrike inst = new ActivityLuckyStrike();
        public string actDate;
        public bool canFreeDraw;
        public int waitSecond;  // 下一次免费抽奖剩余时间
        public List<Item> items = new List<Item>();
        public List<RankItem> ranks = new List<RankItem>();
        /// <summary>
        /// Stays null until assigned, unlike the two lists above.
        /// </summary>
        public RankItem myrank;
    }
}
