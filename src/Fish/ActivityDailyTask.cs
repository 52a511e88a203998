/*
 * Plain holder for the daily-task activity on one shared instance: an active value, task items
 * with current and goal values, per-slot reward states and gift items.
 */
using System.Collections.Generic;

namespace Fish
{
    public class ActivityDailyTask
    {
        public static ActivityDailyTask inst = new ActivityDailyTask();

        public class Item
        {
            public int id;
            public string icon;
            public string task;
            public int currVal;
            public int goalVal;
            public int reward;
            public bool finish;
        }
        public int activeValue;
        public List<Item> items;
        public List<int> rewardStatue;
        public List<MsgGiftItem> gifts;
        public ActivityDailyTask()
        {
            items = new List<Item>();
            // Starts with five reward slots, all at state 0.
            rewardStatue = new List<int>(new int[] { 0, 0, 0, 0, 0 });//0, 可领取 1, 已领取 2, 未达成
            gifts = new List<MsgGiftItem>();
        }

    }
}
