/*
 * Turns JSON replies, parsed with Newtonsoft's JObject, into plain message objects with public
 * fields: ranking boards, event and gift state, profile edits, boss lottery pools, order delivery,
 * room lists and tournament timing. Each message class does all of its parsing in its constructor.
 * Most constructors first cast the "result" child to JObject and then read scalars through the
 * inherited MsgBase helpers Int, String, Bool, Float and Long, passing a fallback value. Nested
 * arrays are copied by index into typed lists or dictionaries. TaskInfo is the one shared building
 * block: both pearl messages hand it an inner task object rather than a whole reply. Nothing is
 * cached between messages, so each instance reflects only the JSON it was built from.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json.Linq;
/*解析数据要求，统一处理*/
namespace Fish
{
    #region 秒杀挑战赛相关分数榜
    /// <summary>
    /// Holds one reply with the player's own score and rank, the ranked player list, and the reward
    /// groups shown to the client.
    /// </summary>
    public class MsgSeckillingRank : MsgBase
    {
        public int gameId;
        public int userId;
        public string action;
        public int reason;
        /// <summary>
        /// Outer list is one entry per reward group from tab 2, in server order; each inner list
        /// holds that group's items.
        /// </summary>
        public List<List<RankRewardClass>> rankRewardForClientShow = new List<List<RankRewardClass>>();
        public MyselfClass myself;
        /// <summary>
        /// Filled from tab 1 in server order; the code does not sort or renumber it, so rank comes
        /// only from each entry's own "rank" field.
        /// </summary>
        public List<RankDataClass> rankDatas = new List<RankDataClass>();
        /// <summary>
        /// Expects obj["result"]["tabs"] to be an array with at least three objects, read by
        /// position and not by key. Tab 0 carries "myself", tab 1 "rankDatas", and tab 2
        /// "rankRewardForClientShow". If the array is shorter, the JArray indexer throws. If a tab
        /// lacks its key, the cast yields null and the later member access throws.
        /// </summary>
        public MsgSeckillingRank(JObject obj)
        {
            var result = (JObject)obj["result"];
            gameId = base.Int(result, "gameId", 0);
            userId = base.Int(result, "userId", 0);
            action = base.String(result, "action", "");
            reason = base.Int(result, "reason", 0);
            // The three tabs are fixed positions, so a server that reorders them would feed the
            // wrong object to each reader below.
            var tabs = (JArray)result["tabs"];
            var tab0 = (JObject)tabs[0];
            var tab1 = (JObject)tabs[1];
            var tab2 = (JObject)tabs[2];
            var myselfJObj = (JObject)tab0["myself"];
            var rankDataJArray = (JArray)tab1["rankDatas"];
            var rankRewardsJArray = (JArray)tab2["rankRewardForClientShow"];
            // myself is always replaced with a new instance, even if the "myself" object has no
            // score or rank; then both keep the 0 fallback.
            myself = new MyselfClass();
            myself.score = Int(myselfJObj, "score", 0);
            myself.rank = Int(myselfJObj, "rank", 0);
            // Every rank entry must contain a "detail" object, because the detail fields are read
            // from it without a null check.
            for (int i = 0; i < rankDataJArray.Count; i++)
            {
                var rankDataJObj = (JObject)rankDataJArray[i];
                RankDataClass temp = new RankDataClass();
                RankDataClass.DetailClass tempDetail = new RankDataClass.DetailClass();
                temp.userId = Int(rankDataJObj, "userId", 0);
                temp.rank = Int(rankDataJObj, "rank", 0);
                var detailJObj = (JObject)rankDataJObj["detail"];
                tempDetail.rankValue = Int(detailJObj, "rankValue", 0);
                tempDetail.name = String(detailJObj, "name", "");
                tempDetail.vip = Int(detailJObj, "vip", 0);
                tempDetail.headUrl = String(detailJObj, "headUrl", "");
                temp.detail = tempDetail;
                rankDatas.Add(temp);
            }
            // Each element of the rewards array must itself be an array of {name, count} objects;
            // the cast to JArray fails for any other shape.
            for (int i = 0; i < rankRewardsJArray.Count; i++)
            {
                List<RankRewardClass> temp = new List<RankRewardClass>();
                var jArray = (JArray)rankRewardsJArray[i];
                for (int j = 0; j < jArray.Count; j++)
                {
                    var jObj = (JObject)jArray[j];
                    RankRewardClass temp2 = new RankRewardClass();
                    temp2.name = String(jObj, "name", "");
                    temp2.count = Int(jObj, "count", 0);
                    temp.Add(temp2);
                }
                rankRewardForClientShow.Add(temp);
            }
        }
        #region 类型解析分装类
        /*自己数据类型封装*/
        public class MyselfClass
        {
            public int score;
            public int rank;
        }
        /*排行榜数据封装类型*/
        public class RankDataClass
        {
            /// <summary>
            /// Display data nested under each rank entry's "detail" key.
            /// </summary>
            public class DetailClass
            {
                public int rankValue;
                public string name;
                public int vip;
                public string headUrl;
            }

            public int userId;
            public int rank;
            public DetailClass detail;
        }
        /*排名奖励的具体显示数据封装类型*/
        public class RankRewardClass
        {
            public int count;
            public string name;
        }
        #endregion
    }
    #endregion
    #region 达人赛分数排行数据
    /// <summary>
    /// Holds a tournament ranking reply: the player's own rank and score, a timestamp, two ranking
    /// lists of the same shape, and a daily reward list.
    /// </summary>
    public class MsgHeroRankData : MsgBase
    {
        public class ResClass
        {
            public class UserInfoClass
            {
                public int uid;
                public int score;
                public string un;
            }
            public class RewardInfoClass
            {
                public int count;
                public string name;
                public string textName;

            }
            public int ownRank;
            public int ownScore;
            public int nowTs;
            /// <summary>
            /// Filled from "nowRanks"; ysRanks below is read from "ysRanks" into the same
            /// UserInfoClass shape.
            /// </summary>
            public List<UserInfoClass> nowRanks = new List<UserInfoClass>();
            public List<UserInfoClass> ysRanks = new List<UserInfoClass>();
            public List<RewardInfoClass> everydaySuperRewardForClientShow = new List<RewardInfoClass>();
        }
        public int gameId;
        public int userId;
        public string action;
        public ResClass res;
        /// <summary>
        /// Reads everything under obj["result"]["res"]. The "nowRanks", "ysRanks" and
        /// "everydaySuperRewardForClientShow" arrays are all required, since each is cast and
        /// counted without a null check. Lists keep the server order.
        /// </summary>
        public MsgHeroRankData(JObject obj)
        {
            var result = (JObject)obj["result"];
            gameId = base.Int(result, "gameId", 0);
            userId = base.Int(result, "userId", 0);
            action = base.String(result, "action", "");
            res = new ResClass();
            var detail = (JObject)result["res"];
            res.ownRank = base.Int(detail, "ownRank", 0);
            res.ownScore = base.Int(detail, "ownScore", 0);
            // nowTs is read as a 32-bit int through the same helper as the other counters.
            res.nowTs = base.Int(detail, "nowTs", 0);
            var nowRanksArray = (JArray)detail["nowRanks"];
            for (int i = 0; i < nowRanksArray.Count; i++)
            {
                var userInfoObj = (JObject)nowRanksArray[i];
                ResClass.UserInfoClass temp = new ResClass.UserInfoClass();
                temp.uid = base.Int(userInfoObj, "uid", 0);
                temp.un = base.String(userInfoObj, "un", "");
                temp.score = base.Int(userInfoObj, "score", 0);
                res.nowRanks.Add(temp);
            }
            var ysRanksArray = (JArray)detail["ysRanks"];
            for (int i = 0; i < ysRanksArray.Count; i++)
            {
                var userInfoObj = (JObject)ysRanksArray[i];
                ResClass.UserInfoClass temp = new ResClass.UserInfoClass();
                temp.uid = base.Int(userInfoObj, "uid", 0);
                temp.un = base.String(userInfoObj, "un", "");
                temp.score = base.Int(userInfoObj, "score", 0);
                res.ysRanks.Add(temp);
            }
            // Each reward object contributes count, name and textName; missing keys fall back to 0
            // or an empty string.
            var dailyArray = (JArray)detail["everydaySuperRewardForClientShow"];
            for (int i = 0; i < dailyArray.Count; i++)
            {
                var dailyObj = (JObject)dailyArray[i];
                ResClass.RewardInfoClass temp = new ResClass.RewardInfoClass();
                temp.count = base.Int(dailyObj, "count", 0);
                temp.name = base.String(dailyObj, "name", "");
                temp.textName = base.String(dailyObj, "textName", "");
                res.everydaySuperRewardForClientShow.Add(temp);
            }
        }
    }
    #endregion
    #region 新年充值返利
    /// <summary>
    /// Holds a recharge rebate reply: the rewards granted, the event switch and time window, and
    /// the already-claimed entries as an id-to-count map.
    /// </summary>
    public class MsgNewYearRechargeReward : MsgBase
    {
        public class Info1
        {
            public class Info2
            {
                public int rechargeSum;//充值金额
                public string startTime;//开始时间
                public string endTime;//结束时间
            }
            public string Id; 
            public bool isOpen;//1为开启本次充值返利活动
        }
        public int gameId;
        public int code;
        public int userId;
        public int rewardCharge;//奖励的靓币
        /// <summary>
        /// info1 comes from result["info"] and info2 from the "info" object nested inside it, so
        /// the two share one branch of the JSON.
        /// </summary>
        public Info1 info1;
        public Info1.Info2 info2;
        /// <summary>
        /// Raw token of the inner "info" object, kept so callers can read keys the typed fields do
        /// not cover.
        /// </summary>
        public JToken tokenInfo;
        /// <summary>
        /// Built from info.info.gotReward: key is element 0 and value is element 1 of each pair.
        /// </summary>
        public Dictionary<int, int> infos;
        /// <summary>
        /// Reward counts keyed by an integer type derived from each reward's "name" string.
        /// </summary>
        public Dictionary<int, int> rewards;
        /// <summary>
        /// 新年充值返利
        /// </summary>
        public MsgNewYearRechargeReward(JObject obj)
        {
            var result = (JObject)obj["result"];
            gameId = base.Int(result, "gameId", 0);
            userId = base.Int(result, "userId", 0);
            // code falls back to -1 when absent, unlike most fields in this file, which fall back
            // to 0.
            code = base.Int(result, "code", -1);
            rewards = new Dictionary<int, int>();
            var rewardsArray = (JArray)result["reward"];
            for (int i = 0; i < rewardsArray.Count; i++)
            {
                var item = (JObject)rewardsArray[i];
                var count = Int(item, "count", 0);
                var id = String(item, "name", "");
                int type;
                // The two named currency ids map to fixed keys 102 and 101; any other name is
                // parsed from its text.
                if (id == "user:diamond")
                {
                    type = 102;
                }
                else if(id == "user:chip")
                {
                    type = 101;
                }
                else
                {
                    // Splits on the two-character separator ":1" and parses the second piece as an
                    // int. A name without ":1" makes the [1] index throw, and a non-numeric piece
                    // makes int.Parse throw.
                    type = int.Parse(id.Split(new[] { ":1" }, StringSplitOptions.None)[1]);
                }
                // Dictionary.Add throws on a repeated key, so two rewards that map to the same
                // type make the whole constructor fail.
                rewards.Add(type,count);
            }
            var info1Jobj = (JObject)result["info"];
            info1 = new Info1()
            {
                Id = String(info1Jobj, "Id", ""),
                isOpen = Bool(info1Jobj, "isopen", false)
            };
            var info2Jobj = (JObject)info1Jobj["info"]; 
            tokenInfo = info1Jobj["info"];
            info2 = new Info1.Info2()
            {
                endTime = String(info2Jobj, "endTime", ""),
                startTime = String(info2Jobj, "startTime", "")
            };
            // gotReward must be an array of arrays with at least two elements each; every pair is
            // converted with JToken's explicit int conversion.
            var gotRewardArray = (JArray)info2Jobj["gotReward"];
            infos = new Dictionary<int, int>();
            for (int i = 0; i < gotRewardArray.Count; i++)
            {
                var idCount = (JArray)gotRewardArray[i];
                // Duplicate ids in gotReward throw from Dictionary.Add.
                infos.Add((int)idCount[0], (int)idCount[1]);
            }
        }
    }
    #endregion
    #region 珍珠礼包激活信息
    /// <summary>
    /// Holds the pearl gift state: which of the 30 positions are used, which remain, and round and
    /// slot counters.
    /// </summary>
    public class MsgPearlGift : MsgBase
    {
        public bool isOpen;
        /// <summary>
        /// usedPositions and canUsePos stay null when isOpen is false, so callers must test isOpen
        /// first.
        /// </summary>
        public List<int> usedPositions;
        public List<int> canUsePos;
        public bool isRoundEnd;
        public int slotTimes;
        public bool hasGotSlotTime;
        public int dayLeftSeconds;
        public MsgPearlGift(JObject obj)
        {
            var result = (JObject)obj["result"];
            // The event counts as open unless the helper's string form of "res" equals "{}"; only
            // then does the block cast "res" and read its fields.
            isOpen = String(result, "res", "") != "{}";//为空的话说明没开通
            if(isOpen)
            {
                var res = (JObject)result["res"];
                var usedPositionsArray = (JArray)res["usedPositions"];
                usedPositions = new List<int>();
                for (int i = 0; i < usedPositionsArray.Count; i++)
                {
                    usedPositions.Add((int)usedPositionsArray[i]);
                }
                canUsePos = new List<int>();
                // canUsePos is positions 1 through 30 minus the used ones. For used [2, 5], it
                // holds 28 values: 1, 3, 4, 6 through 30.
                for (int i = 1; i < 31; i++)
                {
                    if (!usedPositions.Contains(i))
                        canUsePos.Add(i);
                }
                // Integer flags become bools by comparing with 1, so any other value, including a
                // missing key, reads as false.
                isRoundEnd = (Int(res, "isRoundEnd", 0) == 1);
                slotTimes = Int(res, "slotTimes", 0);
                hasGotSlotTime = Int(res, "hasGotSlotTime", 0) == 1;
                dayLeftSeconds = Int(res, "dayLeftSeconds", 0);
            }
        }
    }
    /// <summary>
    /// Parses a task object handed over directly, not a wrapper with "result", into its progress
    /// counts, id and reward items.
    /// </summary>
    public class TaskInfo : MsgBase
    {
        public float current_peal_count;
        public float require_peal_count;
        public string task_id;
        public List<MsgGrowUpRewardItemData> items;

        /// <summary>
        /// Expects the task object itself and an "items" array of {name, count} objects; a missing
        /// "items" makes rewardsArr null and the loop throws.
        /// </summary>
        public TaskInfo(JObject jobj)
        {
            var taskInfo = jobj;
            current_peal_count = Float(taskInfo, "current_peal_count", 0);
            require_peal_count = Float(taskInfo, "require_peal_count", 0);
            task_id = (String(taskInfo, "task_id", ""));
            var rewardsArr = (JArray)taskInfo["items"];
            items = new List<MsgGrowUpRewardItemData>();
            for (int i = 0; i < rewardsArr.Count; i++)
            {
                var item = (JObject)rewardsArr[i];
                MsgGrowUpRewardItemData data = new MsgGrowUpRewardItemData(String(item, "name", ""), Int(item, "count", 0));
                items.Add(data);
            }
        }
    }
    /// <summary>
    /// 珍珠礼包挂件显示
    /// </summary>
    public class MsgPearlGameShowDock : MsgBase
    {
        public bool isOpen;
        public MsgPearlGameShowDock(JObject jobj)
        {
            var result = (JObject)jobj["result"];
            isOpen = Bool(result, "is_open", false);
        }
    }
    /// <summary>
    /// 对应主动提交时客户端返回的数据结构
    /// </summary>
    public class MsgPearlGiftTaskInfo : MsgBase
    {
        public TaskInfo taskInfo;
        public int countdown_sec;
        public int fish_id;
        public float drop_num;
        /// <summary>
        /// Requires result["task_info"] to be an object, because it is passed straight into
        /// TaskInfo.
        /// </summary>
        public MsgPearlGiftTaskInfo(JObject jobj)
        {
            var result = (JObject)jobj["result"];
            var task_info = (JObject)result["task_info"];
            taskInfo = new TaskInfo(task_info);
            countdown_sec = Int(result, "countdown_sec", 0);
            fish_id = Int(result, "fish_id", 0);
            drop_num = Float(result, "drop_num", 0);
        }
        /// <summary>
        /// Builds the message from values already in hand; drop_num keeps its default 0 on this
        /// path.
        /// </summary>
        public MsgPearlGiftTaskInfo(TaskInfo _info, int countDown, int fishID)
        {
            this.taskInfo = _info;
            this.countdown_sec = countDown;
            this.fish_id = fishID;
        }
    }
    /// <summary>
    /// 对应主动提交时客户端返回的数据结构
    /// </summary>
    public class MsgPearlPresentReward : MsgBase
    {
        /// <summary>
        /// 是否提交成功
        /// </summary>
        public bool success;
        /// <summary>
        /// Always created, and stays empty when the "rewards" array has no entries.
        /// </summary>
        public List<MsgGrowUpRewardItemData> rewards;
        /// <summary>
        /// Null when the reply's task_info stringifies to "{}"; otherwise a parsed TaskInfo.
        /// </summary>
        public TaskInfo task_info;
        public int countdown_sec;
        public MsgPearlPresentReward(JObject jobj)
        {
            var result = (JObject)jobj["result"];
            // success is true when "code" is 0, and also when "code" is missing, because the
            // fallback is 0.
            success = Int(result, "code", 0) == 0;
            countdown_sec = Int(result, "countdown_sec", 0);
            var award_list = (JArray)result["rewards"];
            rewards = new List<MsgGrowUpRewardItemData>();
            for (int i = 0; i < award_list.Count; i++)
            {
                var item = (JObject)award_list[i];
                MsgGrowUpRewardItemData data = new MsgGrowUpRewardItemData(String(item, "name", ""), Int(item, "count", 0));
                rewards.Add(data);
            }
            // Rewards and countdown are filled before this check, so they are kept even when the
            // early return leaves task_info null.
            if (String(result, "task_info", "") == "{}")
            {
                this.task_info = null;
                return;
            }
            JObject task_info = (JObject)result["task_info"];
            this.task_info = new TaskInfo(task_info);
        }
    }
    #endregion
    #region 个人信息上传返回信息
    /// <summary>
    /// 用户性别上传返回
    /// </summary>
    public class MsgPersonalSex:MsgBase
    {
        public int sex;
        public int code;
        public MsgPersonalSex(JObject obj)
        {
            var result = (JObject)obj["result"];
            this.code = Int(result, "code", 0);
            this.sex = Int(result, "sex",0);
        }
    }
    /// <summary>
    /// 关闭用户输入框重新获得
    /// </summary>
    public class MsgPersonalFreeSetName : MsgBase
    {
        public int code;
        public MsgPersonalFreeSetName(JObject obj)
        {
            var result = (JObject)obj["result"];
            this.code = Int(result, "code", 0);
        }
    }
    /// <summary>
    /// 设置名字
    /// </summary>
    public class MsgPersonalSetName : MsgBase
    {
        public int code;
        /// <summary>
        /// Integer flag copied as is, not converted to bool.
        /// </summary>
        public int isFree;
        public string name;
        public MsgPersonalSetName(JObject obj)
        {
            var result = (JObject)obj["result"];
            this.code = Int(result, "code", 0);
            this.isFree = Int(result, "isFree", 0);
            this.name = String(result, "name", "");
        }
    }
    /// <summary>
    /// 设置头像
    /// </summary>
    public class MsgPersonalSetHead : MsgBase
    {
        public int code;
        /// <summary>
        /// Integer flag copied as is, alongside the returned picture address in purl.
        /// </summary>
        public int isUpload;
        public string purl;
        public MsgPersonalSetHead(JObject obj)
        {
            var result = (JObject)obj["result"];
            this.code = Int(result, "code", 0);
            this.isUpload = Int(result, "isUpload", 0);
            this.purl = String(result, "purl", "");
        }
    }

    public class MsgUserSex : MsgBase
    {
        public int sex;
        public int code;
        public MsgUserSex(JObject obj)
        {
            var result = (JObject)obj["result"];
            this.code = Int(result, "code", 0);
            this.sex = Int(result, "sex", 0);
        }
    }
    /// <summary>
    /// 关闭用户输入框重新获得
    /// </summary>
    public class MsgUserFreeSetName : MsgBase
    {
        public int code;
        public MsgUserFreeSetName(JObject obj)
        {
            var result = (JObject)obj["result"];
            this.code = Int(result, "code", 0);
        }
    }
    /// <summary>
    /// 设置名字
    /// </summary>
    public class MsgUserSetName : MsgBase
    {
        public int code;
        public int isFree;
        public string name;
        public MsgUserSetName(JObject obj)
        {
            var result = (JObject)obj["result"];
            this.code = Int(result, "code", 0);
            this.isFree = Int(result, "isFree", 0);
            this.name = String(result, "name", "");
        }
    }
    /// <summary>
    /// 设置头像
    /// </summary>
    public class MsgUserSetPurl : MsgBase
    {
        public int code;
        public int isUpload;
        public string purl;
        public MsgUserSetPurl(JObject obj)
        {
            var result = (JObject)obj["result"];
            this.code = Int(result, "code", 0);
            this.isUpload = Int(result, "isUpload", 0);
            this.purl = String(result, "purl", "");
        }
    }
    #endregion
    #region  金龙活动相关信息解析
    /// <summary>
    /// 商店内部信息
    /// </summary>
    public class MsgPigBossInfo : MsgBase
    {
        /// <summary>
        /// 抽奖池
        /// </summary>
        public List<string> lotteryPool = new List<string>();
        public int goldenPigState;
        public MsgPigBossInfo(JObject obj)
        {
            var result = (JObject)obj["result"];
            // Falls back to -1 rather than 0 when "goldenPigState" is missing.
            goldenPigState = Int(result, "goldenPigState", -1);
            var lotteryPoolArray = (JArray)result["goldenPigLotteryPool"];
            for (int i = 0; i < lotteryPoolArray.Count; i++)
            {
                // ToString on each token keeps its text form; string tokens come through without
                // JSON quotes.
                lotteryPool.Add(lotteryPoolArray[i].ToString());
            }
        }
    }
    /// <summary>
    /// boss死亡抽奖的结果返回
    /// </summary>
    public class MsgPigBossKillReward : MsgBase
    {

        public int gameId;
        public int seatId;
        public string action;
        public int rewardChip;
        public int scoreDouble;
        public int code;
        /// <summary>
        /// lotteryList and lotteryScore are parsed independently, so the code does not check that
        /// they have equal length.
        /// </summary>
        public List<int> lotteryList = new List<int>();
        public List<int> lotteryScore = new List<int>();
        public MsgPigBossKillReward(JObject obj)
        {
            var result = (JObject)obj["result"];
            gameId = Int(result, "gameId", 0);
            seatId = Int(result, "seatId", 0);
            action = String(result, "action", "");
            rewardChip = Int(result, "rewardChip", 0);
            scoreDouble = base.Int(result, "scoreDouble", 0);
            code = Int(result, "code", 0);//0为开启宝箱成功，1为宝箱已被开启
            var lotteryListArray = (JArray)result["lotteryList"];
            for (int i = 0; i < lotteryListArray.Count; i++)
            {
                // Each element's text must parse as a 32-bit integer; otherwise Int32.Parse throws
                // and the message is not built.
                lotteryList.Add(Int32.Parse(lotteryListArray[i].ToString()));
            }
            var lotteryScoreArray = (JArray)result["lotteryScore"];
            for (int i = 0; i < lotteryScoreArray.Count; i++)
            {
                lotteryScore.Add(Int32.Parse(lotteryScoreArray[i].ToString()));
            }
        }

    }
    /// <summary>
    /// boss剩余抽奖池更新
    /// </summary>
    public class MsgPigBossLotteryPool : MsgBase
    {
        public int gameId;
        public string action;
        /// <summary>
        /// Parsed as integers here, while MsgPigBossInfo and MsgPigBossStart keep their pools as
        /// strings.
        /// </summary>
        public List<int> lotteryPool = new List<int>();
        public MsgPigBossLotteryPool(JObject obj)
        {
            var result = (JObject)obj["result"];
            gameId = Int(result, "gameId", 0);
            action = String(result, "action", "");
            var lotteryPoolArray = (JArray)result["lotteryPool"];
            for (int i = 0; i < lotteryPoolArray.Count; i++)
            {
                lotteryPool.Add(Int32.Parse(lotteryPoolArray[i].ToString()));
            }
        }
    }
    /// <summary>
    /// boss出现
    /// </summary>
    public class MsgPigBossStart : MsgBase
    {
        public string action;
        public int gameId;
        public List<string> lotteryPool = new List<string>();
        public MsgPigBossStart(JObject obj)
        {
            var result = (JObject)obj["result"];
            action = String(result, "action", "");
            gameId = Int(result, "gameId", 0);
            var lotteryPoolArray = (JArray)result["lotteryPool"];
            for (int i = 0; i < lotteryPoolArray.Count; i++)
            {
                lotteryPool.Add(lotteryPoolArray[i].ToString());
            }
        }
    }
    #endregion
    #region 订单支付返回数据
    /// <summary>
    /// Holds a purchase delivery reply; when the reply carries "error", only isError is set.
    /// </summary>
    public class MsgProductDelivery : MsgBase
    {
        public string prodId;
        public string orderId;
        /// <summary>
        /// Every property of content2, including "chip" when present, is copied with its value
        /// converted to int.
        /// </summary>
        public Dictionary<string, int> content2;
        public bool isError = false;
        public int chip;
        /// <summary>
        /// Stays null unless result.artifact_addition exists and has an "itemId".
        /// </summary>
        public MsgArtifactAddition artifactAddition;
        public MsgProductDelivery(JObject msgObj)
        {
            // The error check runs before "result" is touched, so an error reply leaves prodId,
            // orderId and content2 null and chip 0.
            if (msgObj["error"] != null)
            {
                isError = true;
                return;
            }
            var resultJObj = (JObject)msgObj["result"];
            prodId = String(resultJObj, "prodId", "");
            orderId = String(resultJObj, "orderId", "");
            content2 = new Dictionary<string, int>();
            var content2JObj = (JObject)resultJObj["content2"];
            if (content2JObj != null)
            {
                if (content2JObj["chip"] != null)
                {
                    // chip is read only when the key exists; otherwise it keeps its default 0.
                    chip = Int(content2JObj, "chip", 0);
                }
                foreach (var property in content2JObj.Properties())
                {
                    // Each value must convert to int; a non-numeric property makes the explicit
                    // conversion throw.
                    content2.Add(property.Name, (int)property.Value);
                }
            }
            if (resultJObj["artifact_addition"] != null)
            {
                var artifactJObj = (JObject)resultJObj["artifact_addition"];
                if (artifactJObj["itemId"] != null)
                {
                    artifactAddition = new MsgArtifactAddition();
                    // The string item id is mapped through Config.GetItemId, and "ratio" is
                    // required once "itemId" is present.
                    artifactAddition.itemId = Config.GetItemId((string)artifactJObj["itemId"]);
                    artifactAddition.ratio = (int)artifactJObj["ratio"];
                }
            }
        }
    }
    #endregion
    #region 房间内开始匹配信息

    /// <summary>
    /// Holds a match start reply; the location fields are filled only on success.
    /// </summary>
    public class MsgQuickStart : MsgBase
    {
        public int reason;
        public int roomId;
        public long tableId;
        public int seatId;
        public MsgQuickStart(JObject obj)
        {
            var result = (JObject)obj["result"];
            reason = Int(result, "reason", 0);
            // Only reason 0 fills roomId, tableId and seatId. Any other reason leaves all three at
            // 0.
            if (reason == 0)
            {
                roomId = Int(result, "roomId", 0);
                // tableId is read as a long, unlike the other ids.
                tableId = Long(result, "tableId", 0);
                seatId = Int(result, "seatId", 0);
            }
        }
    }
    #endregion
    #region 评分信息获取
    public class MsgRatePraise : MsgBase
    {
        public string eventName;
        public MsgRatePraise(JObject msgObj)
        {
            var resultJObj = (JObject)msgObj["result"];
            eventName = String(resultJObj, "eventName", "");
        }
    }
    public class MsgRatingPopup : MsgBase
    {
        public int source;
        public MsgRatingPopup(JObject msgObj)
        {
            var resultJObj = (JObject)msgObj["result"];
            // The field named source is filled from the "popType" key.
            source = Int(resultJObj, "popType", 0);
        }
    }

    public class MsgRatingResult : MsgBase
    {
        public int code;
        public int userId;
        public MsgRatingResult(JObject msgObj)
        {
            var resultJObj = (JObject)msgObj["result"];
            code = Int(resultJObj, "code", 0);
            userId = Int(resultJObj, "userId", 0);
        }
    }
    #endregion
    #region 提交实名认证
    public class MsgRealNameCert : MsgBase
    {
        public int code;
        public MsgRealNameCert(JObject msgObj)
        {
            var resultJObj = (JObject)msgObj["result"];
            this.code = Int(resultJObj, "code", 0);
        }
    }
    #endregion
    #region 房间列表
    /// <summary>
    /// Holds the room list for one gameId, each entry copied in server order.
    /// </summary>
    public class MsgRoomList : MsgBase
    {
        public int gameId;   //游戏id
        public List<Room> rooms = new List<Room>();  //房间列表信息
        public MsgRoomList(JObject obj)
        {
            var result = (JObject)obj["result"];
            gameId = Int(result, "gameId", 0);
            // The local variable rooms holds the JSON array and shadows the field, so the field is
            // reached through this.rooms below.
            var rooms = (JArray)result["rooms"];
            for (int i = 0; i < rooms.Count; i++)
            {
                var item = (JObject)rooms[i];
                Room r = new Room();
                r.min_chip = Int(item, "min_chip", 0);
                r.gLv = Int(item, "gLv", 0);
                r.rid = Int(item, "rid", 0);
                r.sceneName = String(item, "sceneName", "");
                r.ol = Int(item, "ol", 0);
                this.rooms.Add(r);
            }
        }
        public class Room
        {
            public int min_chip;
            public int gLv;
            public int rid;
            public string sceneName;
            public int ol;
        }
    }
    #endregion
    #region 达人赛房间内匹配信息
    /// <summary>
    /// Holds a tournament status reply for a room, with an optional per-seat score list.
    /// </summary>
    public class MsgRoomMatchInfo : MsgBase
    {
        #region 客户端封装数据类型
        public class RankData
        {
            public int sid;
            public int sc;
        }
        #endregion
        public int matchConfId;
        public int seconds;
        /// <summary>
        /// -2-赛事未开始（非达人赛房间）；-1-赛事未开始（达人赛房间）
        ///    /* 赛事状态：1-赛事开始；2-赛事结束 for server, 10- 赛事公告， 12- 排名后 3名优胜者弹框  */
        /// </summary>
        public int state;
        public int timerLeft;
        public string matchId;
        public List<RankData> tableRkList = new List<RankData>();
        public MsgRoomMatchInfo(JObject obj)
        {
            var result = (JObject)obj["result"];
            matchConfId = Int(result, "matchConfId", 0);
            // state falls back to -2 when absent, matching the documented "not started" value for
            // ordinary rooms.
            state = Int(result, "state", -2);
            timerLeft = Int(result, "timerLeft", 0);
            matchId = String(result, "matchId", "");
            // tableRkList is optional; when the key is missing, the list stays empty instead of
            // failing.
            if(result["tableRkList"]!=null)
            {
                var tableRkListArray = (JArray)result["tableRkList"];
                for (int i = 0; i < tableRkListArray.Count; i++)
                {
                    var item = (JObject)tableRkListArray[i];
                    RankData rd = new RankData()
                    {
                        sid = Int(item, "sid", 0),
                        sc = Int(item, "sc", 0)
                    };
                    tableRkList.Add(rd);
                }
            }

        }
    }
    #endregion
    #region 达人赛开始倒计时
    public class MsgRoomTournamentCountDownStart : MsgBase
    {
        public int matchConfId;
        /// <summary>
        /// Copied from "seconds"; falls back to 0 when the key is missing.
        /// </summary>
        public int seconds;//倒计时秒数
        public MsgRoomTournamentCountDownStart(JObject obj)
        {
            var result = (JObject)obj["result"];
            matchConfId = Int(result, "matchConfId", 0);
            seconds = Int(result, "seconds", 0);
        }
    }
    #endregion
    #region 达人赛开始信息
    public class MsgRoomTournamentStart : MsgBase
    {
        public string matchId;
        public int gameId;
        /// <summary>
        /// Read from "timeLong" as an int, with 0 when the key is missing.
        /// </summary>
        public int timeLong;
        public MsgRoomTournamentStart(JObject obj)
        {
            var result = (JObject)obj["result"];
            gameId = Int(result, "gameId", 0);
            timeLong = Int(result, "timeLong", 0);
            matchId = String(result, "matchId", "");
        }
    }
    #endregion
    #region 达人赛结束倒计时
    public class MsgRoomTournamentCountDownEnd : MsgBase
    {
        public int gameId;
        public int seconds;//倒计时
        public MsgRoomTournamentCountDownEnd(JObject obj)
        {
            var result = (JObject)obj["result"];
            gameId = Int(result, "gameId", 0);
            seconds = Int(result, "seconds", 0);
        }
    }
    #endregion
    #region 达人赛的排名信息
    /// <summary>
    /// Plain data holder with no parsing of its own; it does not derive from MsgBase and is filled
    /// by other code.
    /// </summary>
    public class RMRankData
    {
        public int rank;
        public string id;
        public int score;
        public int myId;
    }
    #endregion
}
