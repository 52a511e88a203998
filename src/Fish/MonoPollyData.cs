/*
 * Static fields hold one shared copy of board-game state: grid size, spin counters, piece
 * position, mission and move reward lists, special-cell pointer and transfer data, daily-reward
 * timers and an activity countdown. No code here computes anything, so other code writes and reads
 * these fields directly and every reader sees the same values.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    public class MonopolyData
    {
        public static int row = 6;

        public static int col = 10;

        public static int spinBarValue = 0;

        public static int spinBarTotal;

        public static int spinLeft = 0;

        public static int chessIndex = 0;

        public static int fishId = 0;

        public static int missionId = 0;

        /// <summary>
        /// A list of reward lists; the outer list starts empty and is never filled here.
        /// </summary>
        public static List<List<MonoPolyRewardItem>> mission_rewards = new List<List<MonoPolyRewardItem>>();

        //特殊格子的指向信息
        public static int[] pointers;

        //特殊点中转站
        public static Dictionary<int, int> transfers;

        public static float addition = 0;

        public static List<MonoPolyRewardItem> finalRewards = new List<MonoPolyRewardItem>();

        public static int[] rewards;

        public static int finalPos;

        public static int spin_num = 0;

        public static int[] move_list;

        public static List<List<MonoPolyRewardItem>> move_rewards = new List<List<MonoPolyRewardItem>>();

        /// <summary>
        /// sx and sy are compile-time constants, so their values are copied into any code that
        /// reads them when that code is compiled.
        /// </summary>
        public const int sx = 105;

        public const int sy = 105;

        public static int dailyRewardTotalCount = 10;

        public static int dailyRewardDayUseCount = 10;

        public static bool alreadyGet = true;

        public static int dailyTaskLeftSecond;

        public static float dailyRewardLeftSeconds = 0;

        public static int dailyTaskId = 0;

        public static MonoPolyRewardItem dailyRewardItem = new MonoPolyRewardItem();

        /// <summary>
        /// Starts at 24 * 60 * 60 = 86400 seconds, one full day.
        /// </summary>
        public static float activityLeftSecond = 24 * 60 * 60;
    }

    /// <summary>
    /// Plain holder for one reward entry; every field except isGangzhu starts at zero until set.
    /// </summary>
    public class MonoPolyRewardItem
    {
        public int itemId;
        public int itemCount;
        public float addition;
        public bool isGangzhu = false;
        public int type;
        public int evtId;
    }

}
