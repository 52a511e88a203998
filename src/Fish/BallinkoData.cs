/*
 * Holds the shared Ballinko game state in one static instance that the UI classes read and write.
 * It covers normal and pro ball counts, chips and buckets, per-ball hit counts and their maxima,
 * rewards, and the lists for ball C. Release resets the per-session parts, and BallinkoMain calls
 * it when it is disabled.
 */
using System.Collections.Generic;

namespace Fish
{
    public class Ballinko
    {
        public static Ballinko inst = new Ballinko();

        /// <summary>
        /// This enum is separate from the private enum in BallinkoMain, which is compared with
        /// gameType rather than with ballinkoType.
        /// </summary>
        public enum BallinkoType
        {
            Normal = 0,
            Pro = 1
        };

        public bool isSocketReconnect = false;
        public int remain_buy_count = 0;
        public BallinkoType ballinkoType;

        public int buyCount;

        public int ballNum;
        public long chipNum;
        public long rewardChip = 0;
        public int beginBucket;
        public int endBucket;

        public int ballNumPro;
        public long chipNumPro;
        public long rewardChipPro = 0;
        public int beginBucketPro;
        public int endBucketPro;

        public int lastAHit;
        public int lastBHit;
        public int lastCHit;

        /// <summary>
        /// Both lists start as null; Release clears them only if they have been set and never
        /// creates them.
        /// </summary>
        public List<MsgCommonItem> itemListA = null;

        public List<MsgCommonItem> itemListB = null;

        public int proPrice = 0;
        public string proProductId = "";

        public int ballAHit;
        public int ballBHit;
        public int ballCHit;

        public int ballAMaxHit;
        public int ballBMaxHit;
        public int ballCMaxHit;

        public MsgCommonItem rewardA;
        public MsgCommonItem rewardB;
        public int rewardC;
        public bool isRewardA = false;
        public bool isRewardB = false;

        public List<long> buckets = new List<long>();
        /// <summary>
        /// -1 is both the starting value and the value Release restores. BallinkoMain plays the
        /// normal intro for any value other than 1.
        /// </summary>
        public int gameType = -1;

        public List<long> bucketsPro = new List<long>();
        public int gameTypePro = -1;

        public List<byte[]> ballCPath = new List<byte[]>();
        public List<long> ballCReward = new List<long>();
        public List<int> ballCStart = new List<int>();
        public List<int> ballCEnd = new List<int>();

        /// <summary>
        /// Lists are cleared in place, so references held elsewhere also see them empty. Ball
        /// numbers, chips, bucket bounds, last hits, rewardC, prices, buyCount, remain_buy_count,
        /// ballinkoType and isSocketReconnect keep their values.
        /// </summary>
        public void Release()
        {
            gameType = -1;
            if (buckets != null)
                buckets.Clear();
            if (bucketsPro != null)
                bucketsPro.Clear();
            if (ballCPath != null)
                ballCPath.Clear();
            if (ballCReward != null)
                ballCReward.Clear();
            if (ballCStart != null)
                ballCStart.Clear();
            if (ballCEnd != null)
                ballCEnd.Clear();
            if (itemListA != null)
                itemListA.Clear();
            if (itemListB != null)
                itemListB.Clear();
            gameTypePro = -1;

            ballAHit = 0;
            ballBHit = 0;
            ballCHit = 0;

            ballAMaxHit = 0;
            ballBMaxHit = 0;
            ballCMaxHit = 0;

            rewardA = null;
            rewardB = null;
            isRewardA = false;
            isRewardB = false;

        }
    }
}
