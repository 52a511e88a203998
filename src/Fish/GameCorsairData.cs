/*
 * Shared state for the pirate-ship event: position, score, health, timers, reward lists, daily
 * exchange counters and activity item counts on one instance. All fields are public and set from
 * outside this class. GetRewardIcon picks the sprite for a reward item.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class GameCorsairData
    {
        public const int itemId = 3559;

        public static GameCorsairData inst = new GameCorsairData();

        public int mission;
        public int pos;           // 当前海盗船所在的位置
        public int prePos;        // 海盗船前一个所在位置
        public float score;       // 海盗船当前分数
        public float code;        // 海盗船当前血量
        public int leftSeconds;   // 海盗船剩余时间
        public int totalGain;     // 海盗船分数
        public int[] levelGains;  // 关卡积分数组
        public int level;         // 当前关卡
        public bool isOver;       // 海盗船是否结束
        public int attackType;    // 海盗船攻击类型 0:普攻 1:高压炮
        public int hitValue;      // 高压炮击中目标时返回打死的鱼分数
        public bool isDouble;     // 海盗船是否开启双倍
        public int huntingLeftSeconds; // 追猎倒计时
        public int hitTimes;      // 累计击中
        public int type;          // 追猎倒计时结束之后，高压炮的目标个数
        public int round;         // 当前运动轮次
        public int moveType;      // 海盗船特殊移动类型
        public int nextPos;       // 瞬移之后的目标位置
        public Vector2 dir;       // 移动方向
        public int startTs = 100000; // 船只到达的毫秒数
        public bool isDoubleReward = true;
        public int[] map = new int[35];
        public List<MsgCommonItem> pirateRewardItems = new List<MsgCommonItem>();
        public List<MsgCommonItem> rewardItems = new List<MsgCommonItem>();
        /// <summary>
        /// Total and remaining blood both start at 10000.
        /// </summary>
        public int totalBlood = 10000;
        public int leftBlood = 10000;

        public float dailyRewardLeftSeconds;
        public int dailyRewardTotalCount = 10;  // 每日兑换总上限
        public int dailyRewardDayUseCount = 10;  // 今日已经使用次数
        public bool alreadyGet = true;   // 每日兑换是否领取成功
        public MsgCommonItem dailyRewardItem = new MsgCommonItem();

        public int itemCount;             // 活动道具数量
        public int itemTotalCount = 10;   // 每日兑换总上限
        public bool isGetItem;            // 请求活动道具接口是否成功
        public bool isShowTip;            // 是否显示广播

        public int fishId;

        /// <summary>
        /// Has no body.
        /// </summary>
        public void SetReward()
        {

        }

        /// <summary>
        /// Ids 101, 102 and 103, the currency ids assigned in RewardItem, and 3104 map to fixed
        /// sprites. Other ids use their config icon, and ids with no config fall back to
        /// icon_gold5.
        /// </summary>
        public Sprite GetRewardIcon(MsgCommonItem itm)
        {
            Sprite spr;
            if (itm.itemId == 101) spr = Asset.LoadSprite("atlas_game_corsair", "haidao_coin");
            else if (itm.itemId == 102) spr = Asset.LoadSprite("atlas_icon", "icon_diamond4");
            else if (itm.itemId == 103) spr = Asset.LoadSprite("atlas_icon", "icon_medal");
            else if (itm.itemId == 3104) spr = Asset.LoadSprite("atlas_icon", "icon_fury_none");
            else
            {
                Config.Item item = Config.GetItem(itm.itemId);
                if (item == null) spr = Asset.LoadSprite("atlas_icon", "icon_gold5");
                else spr = Asset.LoadSprite("atlas_icon", item.icon);
            }

            return spr;
        }
    }
}
