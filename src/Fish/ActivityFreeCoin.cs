/*
 * Shared state for the free-coin activities, where the type field selects the variant. SetReward
 * turns the gain figures into a single reward entry.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Fish
{
    public class ActivityFreeCoin
    {
        public static ActivityFreeCoin inst = new ActivityFreeCoin();
        public int rouletteCounter;
        public int diceCounter;
        public int coinSeconds = 2000; //金币抽屉、领取金币剩余时间；
        public List<MsgGiftItem> rewards = new List<MsgGiftItem>();
        public int coinGain; // 文案加成系数

        public int type; //base定义 5-swine 猎鲨之王 6-roulette 转盘 7-dice 抛色子 10-boss boss战 11-warm圣诞温暖大礼包 12-tips提示金币
        public int gain;
        public int vipLevel;
        public int vipReward;
        public int baseChip;
        public int factor;
        public MsgArtifactAddition msgArtifactAddition;
        public int artifactChip;

        /// <summary>
        /// Rebuilds rewards as one item with id 101 and a count of gain + artifactChip, both read
        /// from the shared inst rather than this object; e.g. gain 500 and artifactChip 50 give one
        /// item of 550.
        /// </summary>
        public void SetReward()
        {
            rewards.Clear();
            MsgGiftItem gift = new MsgGiftItem(101, inst.gain + inst.artifactChip);
            rewards.Add(gift);
        }
    }
}
