/*
 * Holds client-side state of the golden-pig event in one shared instance. Server messages drive
 * it. Info and start messages turn inGoldenPig on and store the lottery pool, and pool messages
 * replace the pool. Slot results replace the slot lists and scores, and end or release turn the
 * state off.
 */
using System.Collections.Generic;

namespace Fish
{
    public class GoldenPig
    {
     
        public int slotScoreDouble = 1;//累乘滚轮分数
        public int slotRewardChip = 110000;//每3个敲中鱼给的金币
        public bool inGoldenPig = false;//是否处于金元宝状态
        public int goldPigState = -1;//-1：没有任何情况，0：未开启，1：开启
        public int goldPigEvtId = 0;//金元宝云中鱼形成事件的id
        public int goldPigBoxId = 0;//抽中的宝箱id
        public bool isShowLotteryPool;//是否显示奖池数据
        public List<string> coLotteryPool;//奖池条目
        public List<int> slotList = new List<int>() { 5, 4, 5 };//老虎杠拉霸转动到的鱼列表
        public List<int> slotScore = new List<int>() { 30000, 30000, 50000 };//老虎杠拉霸单次得到的分数列表

        public Dictionary<int, string> rewardRes = new Dictionary<int, string>()
        {
            { 1,"golden_pig_wealth" },//小猪 财神
    		{ 2,"golden_pig_shark" },
            { 3,"golden_pig_lantern" },
            { 4,"golden_pig_tortoise" },//乌龟
    		{ 5,"golden_pig_puffer" },
            { 6,"golden_pig_clownfish" },//小丑鱼
    	};//宝箱资源

        #region 数据本地化
        public static GoldenPig inst = new GoldenPig();

        public void InitGameData(MsgGameData msg)
        {
            // Only game data with gameId 9999 sets the pool-visibility flag here.
            if (msg.gameId == 9999)
            {
                isShowLotteryPool = msg.gdata.isShowLotteryPool;
            }
        }

        public void OnGoldPigInfo(MsgPigBossInfo result)//进入游戏会发金元宝信息，如果大于0表示当前是金元宝状态
        {
            // This can only turn the state on; a state of zero or less leaves inGoldenPig as it
            // was.
            if (result.goldenPigState > 0)
            {
                inGoldenPig = true;
            }

            coLotteryPool = result.lotteryPool;
        }

        public void OnGoldPigStart(MsgPigBossStart result)//金元宝开始消息，转到金元宝状态
        {
            inGoldenPig = true;
            coLotteryPool = result.lotteryPool;
        }

        public void OnGoldPigLotteryPool(MsgGameCoLotteryPool result)//金元宝状态奖池变化的消息
        {
            coLotteryPool = result.lotteryPool;
        }

        public void OnGoldPigEnd()//金元宝结束消息
        {
            inGoldenPig = false;
            goldPigState = -1;
        }

        public void OnGoldPigSlot(MsgPigBossKillReward result)//滚轮结果
        {
            // The lists from the message replace the defaults as they are.
            slotList = result.lotteryList;
            slotScore = result.lotteryScore;
            slotRewardChip = result.rewardChip;
            slotScoreDouble = result.scoreDouble;
        }

        public void GoldenPigRelease()//游戏退出后数据清空
        {
            slotScoreDouble = 1;
            // After release, slotRewardChip reads 0 rather than the initial 110000 until the next
            // slot result. coLotteryPool and the slot lists are kept.
            slotRewardChip = 0;
            inGoldenPig = false;
            goldPigState = -1;
        }

        #endregion
    }
}
