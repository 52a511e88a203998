/*
 * Parses server reply messages for gifts, crystal breakdown, daily tasks, dole offers and draws,
 * dragon and drill events, seasonal activities, festival check-in, fish-task progress and
 * fish-group sync into objects with public fields. Each constructor takes the whole message
 * JObject and takes its "result" object, or an object nested under it. It copies values through
 * the MsgBase helpers Int, String, Long, Bool and Double, passing the key and a fallback value on
 * every call. Nested arrays and objects are walked by index or key and cast straight from JToken.
 * Where no null check is made, a missing array makes the constructor throw instead of leaving a
 * field empty. Reward names are turned into numeric item ids by several hand-written rules that
 * differ from class to class.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Parses a gift reply. The guide type and code are always read, but the reward entries in
    /// rwitems become giftItems only when code is 0.
    /// </summary>
    public class MsgCodeGift : MsgBase
    {
        //0表示有免费礼包，1表示需要抽奖得到
        public int code;

        //free礼包内的物品
        public List<MsgGiftItem> giftItems;

        //引导类型 交互表情相关
        public string entertype;

        public MsgCodeGift(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");

            // entertype and code are read before the code check, so they are set even when no
            // items are parsed.
            this.entertype = String(result, "entertype", "");
            this.code = Int(result, "code", 0);

            // A nonzero code returns before giftItems is created, so the list stays null rather
            // than empty.
            if (this.code != 0)
            {
                return;
            }

            JArray rwitems = (JArray)result.GetValue("rwitems");
            // A missing or empty rwitems array also leaves giftItems null, because the list is
            // created only inside this branch.
            if (rwitems != null && rwitems.Count > 0)
            {
                this.giftItems = new List<MsgGiftItem>();
                for (int i = 0; i < rwitems.Count; i++)
                {
                    JObject itemObj = (JObject)rwitems[i];
                    int itemCount = this.Int(itemObj, "count", 0);
 
                    // The first three exact name matches give the fixed ids 101, 102 and 103. Any
                    // other name is split on the two-character separator ":1", and the piece after
                    // it is parsed. For example, "item:10025" splits into "item" and "0025", so
                    // the id is 25.
                    MsgGiftItem giftItem;
                    // The name is fetched again for each comparison. The three checks are exact
                    // and case-sensitive, so "user:Chip" falls through to the split rule.
                    if (this.String(itemObj, "name", "").Equals("user:chip"))
                    {
                        giftItem = new MsgGiftItem(101, itemCount);
                    }
                    else if (this.String(itemObj, "name", "").Equals("user:diamond"))
                    {
                        giftItem = new MsgGiftItem(102, itemCount);
                    }
                    else if (this.String(itemObj, "name", "").Equals("user:coupon"))
                    {
                        giftItem = new MsgGiftItem(103, itemCount);
                    }
                    else
                    {
                        //这里表情只会是特殊数值，不会是送船锁
                        giftItem = new MsgGiftItem(int.Parse(this.String(itemObj, "name", "").Split(new string[] { ":1" }, StringSplitOptions.None)[1]), itemCount);
                    }

                    this.giftItems.Add(giftItem);
                }
            }

        }
    }

    /// <summary>
    /// 消息中心----晶石拆解
    /// </summary>
    public class MsgCrystalResolve : MsgBase
    {
        //reason为非0，表示晶石拆解失败
        //reason为0表示正常
        //1表示晶石不足
        public int reason;
        //-1不推广返回0推广返回1
        public int spar;

        /// <summary>
        /// Reads only reason and spar, passing 0 as the fallback for both. No nested data is
        /// involved.
        /// </summary>
        public MsgCrystalResolve(JObject msgObj)
        {
            JObject result = (JObject)msgObj.GetValue("result");
            this.reason = this.Int(result, "reason", 0);
            this.spar = this.Int(result, "spar", 0);
        }
    }

    /// <summary>
    /// 消息中心----任务
    /// </summary>
    public class MsgDailyTaskItemData
    {
        public string Id;
        public int v;

        public MsgDailyTaskItemData(string id, int value)
        {
            this.Id = id;
            this.v = value;
        }
    }
    /// <summary>
    /// 消息中心----更新任务信息数据
    /// </summary>
    public class MsgDailyTaskUpdate : MsgBase
    {
        public int totalValue;
        /// <summary>
        /// Both lists are created with the object, so an empty array in the reply still leaves an
        /// empty, non-null list.
        /// </summary>
        public List<MsgDailyTaskItemData> list = new List<MsgDailyTaskItemData>();
        public List<int> gotReward = new List<int>();

        /// <summary>
        /// Both the list and gotReward arrays must be present. GetValue returns null for a missing
        /// key, the cast keeps it null, and the Count access then throws.
        /// </summary>
        public MsgDailyTaskUpdate(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            this.totalValue = Int(result, "totalValue", 0);
            JArray jaList = (JArray)result.GetValue("list");
            for (int i = 0; i < jaList.Count; i++)
            {
                JObject jChild = (JObject)jaList[i];
                // Each entry becomes an id/value pair, and the pairs keep the server's order.
                string id = String(jChild, "Id", "");
                int v = Int(jChild, "v", 0);
                list.Add(new MsgDailyTaskItemData(id, v));
            }

            JArray jaGet = (JArray)result.GetValue("gotReward");
            for (int i = 0; i < jaGet.Count; i++)
            {
                // gotReward entries are cast straight to int, so they must be plain numbers.
                int index = (int)jaGet[i];
                gotReward.Add(index);
            }
        }
    }
    /// <summary>
    /// 消息中心----领取宝箱
    /// </summary>
    public class MsgDailyTaskReward : MsgBase
    {
        public int reason;
        public int position_id;
        public int userId;
        public int rewardLevel;
        public List<int> gotReward = new List<int>();
        public List<MsgGiftItem> gifts = new List<MsgGiftItem>();

        /// <summary>
        /// Copies the header numbers first, then the gotReward indices, then one MsgGiftItem per
        /// property of the rwx object in property order. Both gotReward and rwx are read without a
        /// null check, so both must be present.
        /// </summary>
        public MsgDailyTaskReward(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            this.reason = Int(result, "reason", 0);
            this.position_id = Int(result, "position_id", 0);
            this.userId = Int(result, "userId", 0);
            this.rewardLevel = Int(result, "rewardLevel", 0);
            JArray jaGet = (JArray)result.GetValue("gotReward");
            for (int i = 0; i < jaGet.Count; i++)
            {
                int index = (int)jaGet[i];
                gotReward.Add(index);
            }
            //解析物品材料
            foreach (KeyValuePair<string, JToken> pair in (JObject)result.GetValue("rwx"))
            {
                // card_book is handled on its own: its value is used as the item id and the count
                // is fixed at 1. For example, "card_book": 7 adds item 7 with count 1.
                if (pair.Key == "card_book")
                {
                    MsgGiftItem giftitem = new MsgGiftItem((int)pair.Value, 1);
                    gifts.Add(giftitem);
                }
                else
                {
                    // Every other key is mapped through GetProductId, and its value becomes the
                    // count. For example, "chip": 500 adds item 101 with count 500.
                    int itemid = GetProductId(pair.Key);
                    int itemCount = (int)pair.Value;
                    MsgGiftItem giftitem = new MsgGiftItem(itemid, itemCount);
                    gifts.Add(giftitem);
                }
            }
        }

        /// <summary>
        /// Maps an rwx key to an item id. chip, dmd and medal give 101, 102 and 103. Any other key
        /// is parsed from the text after its first colon, and 10000 is subtracted when the result
        /// is above 10000. So "item:10025" gives 10025 and then 25, while "item:10000" stays 10000.
        /// A key with no colon is parsed whole, because IndexOf returns -1 and the start becomes 0.
        /// Non-numeric text makes int.Parse throw.
        /// </summary>
        private int GetProductId(string itemStr)
        {
            int itemid;
            if (itemStr == "chip")
            {
                itemid = 101;
            }
            else if (itemStr == "dmd")
            {
                itemid = 102;
            }
            else if (itemStr == "medal")
            {
                itemid = 103;
            }
            else
            {
                //物品
                int inn = itemStr.IndexOf(":") + 1;
                itemid = int.Parse(itemStr.Substring(inn));
                if (itemid > 10000)
                {
                    itemid -= 10000;
                }
            }
            return itemid;
        }

    }


    /// <summary>
    /// Holds two offers built from one gift_info object: gift2 is the current product, and gift1 is
    /// the old product when one is named.
    /// </summary>
    public class MsgDoleUpdate : MsgBase
    {
        public int code;
        /// <summary>
        /// Holds one offer. price is stored after the ×10 scaling applied in the constructor.
        /// </summary>
        public class GiftInfo 
        {
            public string prodId;
            public int price;
            public int gold;
            public int maxMultiple;
        }
        public long endTime;
        //0:一个,1:2个,2:3个
        public int showType;
        public bool needLottery;

        public GiftInfo  gift1;
        public GiftInfo  gift2;

        /// <summary>
        /// Reads code from result, and every offer and timing field from the nested gift_info
        /// object.
        /// </summary>
        public MsgDoleUpdate(JObject jobj)
        {
            // code=0,ready=false表示可以领了
            //{"msgName":"majiang.activityHandler.dole_info_update","result":{"code":0,"gift_info":{"activityId":0,"chips":6000000,"is_got_issue":1,"new_icon_path":"hall/icons/zssmg/czsmg42","prodId":"au1w07sjerit1h5gku","prodPrice":300,"show_type":"2","start_ts":1525423261318,"userId":100001}}}
            JObject result = (JObject)jobj.GetValue("result");
            code = Int(result, "code", 0);
            JObject gift_info = (JObject)result.GetValue("gift_info");
            endTime = Long(gift_info, "end_ts", 0);
            showType = Int(gift_info, "show_type", 0);
            needLottery = Bool(gift_info, "need_to_lottery", false);
            gift2 = new GiftInfo();
            gift2.prodId = String(gift_info, "prodId", "");
            // With prodPrice 300, as in the sample above, price becomes 3000.
            gift2.price = Int(gift_info, "prodPrice", 0) * 10;//服务器的计量单位是元，和Config是相反的
            gift2.gold = Int(gift_info, "chips", 0);
            gift2.maxMultiple = Int(gift_info, "max_multiple", 0);
            gift1 = new GiftInfo();            
            var oldProdId = String(gift_info, "old_prod_id", "");
            // When old_prod_id is empty or missing, gift1 becomes a field-by-field copy of gift2,
            // so both describe the same offer. They are still separate GiftInfo objects.
            if (!string.IsNullOrEmpty(oldProdId)) 
            {
                gift1.prodId = oldProdId; ;
                // The old price gets the same ×10 scaling as the current one, so both prices stay
                // in the same unit.
                gift1.price = Int(gift_info, "old_prod_price", 0) * 10;
                gift1.gold = Int(gift_info, "old_chips", 0);
                gift1.maxMultiple = Int(gift_info, "old_max_multiple", 0);
            }
            else
            {
                gift1.prodId = gift2.prodId;
                gift1.price = gift2.price;
                gift1.gold = gift2.gold;
                gift1.maxMultiple = gift2.maxMultiple;
            }

        }

    }

    /// <summary>
    /// Result of a dole lottery draw: two slot indices, two multipliers, the chip total and an
    /// optional artifact bonus.
    /// </summary>
    public class MsgDoleLottery : MsgBase
    {
        /// <summary>
        /// Both arrays have a fixed length of two. Any slot the reply does not fill stays 0.
        /// </summary>
        public int[] index = new int[2];
        public float[] multiple = new float[2];
        public int goldTotal;
        public MsgArtifactAddition artifactAddition;
        public MsgDoleLottery(JObject jobj)
        {
            //{"msgName":"majiang.activityHandler.lotteryForDoleGift","result":{"chip":1000,"index":[2,2,0],"multiple":[1,1,9]}}

            JObject result = (JObject)jobj.GetValue("result");
            JArray jaIndex = (JArray)result.GetValue("index");
            // Only the first two entries are kept. The sample's index [2,2,0] becomes {2,2}, and
            // the third value is dropped. A shorter array leaves the remaining slots at 0.
            for (int i = 0; i < 2 && i<jaIndex.Count; i++)
            {
                this.index[i] = (int)jaIndex[i];
            }
            JArray jaMultiple = (JArray)result.GetValue("multiple");
            // Same rule as index: the sample's multiple [1,1,9] becomes {1,1}. The values are read
            // as float, so fractional multipliers survive.
            for (int i = 0; i < 2 && i< jaMultiple.Count; i++)
            {
                this.multiple[i] = (float)jaMultiple[i];
            }
            goldTotal = Int(result, "chip", 0);

            // 神器
            if (result["artifact_addition"] != null)
            {
                JObject jArtifactAddition = (JObject)result.GetValue("artifact_addition");
                // 有神器里就会有itemid，无神器时只有ratio=1
                if (jArtifactAddition["itemId"] != null)
                {
                    artifactAddition = new MsgArtifactAddition();
                    // itemId arrives as a string and is converted by Config.GetItemId, while ratio
                    // is cast directly to int.
                    artifactAddition.itemId = Config.GetItemId((string)jArtifactAddition.GetValue("itemId"));
                    artifactAddition.ratio = (int)jArtifactAddition.GetValue("ratio");
                }
            }
        }
    }

    /// <summary>
    /// 消息中心----龙王出现
    /// </summary>
    public class MsgDragonKingBall : MsgBase
    {
        public int allPunishChipNow;

        public List<int> seatsPunishChipList;

        /// <summary>
        /// seatsPunishChipList is rebuilt from the reply array in its order. The array is read
        /// without a null check, so it must be present.
        /// </summary>
        public MsgDragonKingBall(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            this.allPunishChipNow = Int(result, "allPunishChipNow", 0);
            this.seatsPunishChipList = new List<int>();
            JArray seatsPunishChipListArray = (JArray)result.GetValue("seatsPunishChipList");
            for (int i = 0; i < seatsPunishChipListArray.Count; i++)
            {
                int chipNow = (int)seatsPunishChipListArray[i];
                this.seatsPunishChipList.Add(chipNow);
            }
        }
    }

    /// <summary>
    /// 消息中心----龙王结束
    /// </summary>
    public class MsgDragonKingEnd : MsgBase
    {
        public int code;

        public MsgDragonKingEnd(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            this.code = Int(result, "code", 0);
        }
    }

    /// <summary>
    /// 消息中心----龙珠命中 开始
    /// </summary>
    public class MsgDragonPlate : MsgBase
    {
        public int userId;
        public int seatId;
        public int gameId;
        public int fishId;
        //index为碰中的图片id，scores应该也随着重写
        public int index;
        public int gain;


        /// <summary>
        /// Sized to eleven, matching the fixed number of score_list entries the constructor reads.
        /// </summary>
        public int[] scores = new int[11];


        public MsgDragonPlate(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            this.userId = Int(result, "userId", 0);
            this.seatId = Int(result, "seatId", 0);
            this.gameId = Int(result, "gameId", 0);
            this.fishId = Int(result, "fishId", 0);

            JArray jaScores = (JArray)result.GetValue("score_list");
            // Loops exactly 11 times. score_list needs at least 11 entries, since the JArray
            // indexer throws otherwise, and entries after the eleventh are ignored. Each entry is
            // itself an array, and only its first number is kept. For example, [[50,1],[80,2],...]
            // gives scores {50,80,...}.
            for (int i = 0; i != 11; ++i)
            {
                int[] scoreContent = jaScores[i].ToObject<int[]>();
                this.scores[i] = scoreContent[0];
            }

            // choice_index and gain are read after the score table and are independent of it.
            this.index = Int(result, "choice_index", 0);
            this.gain = Int(result, "gain", 0);
        }
    }

    /// <summary>
    /// 消息中心----获得电钻
    /// </summary>
    public class MsgDrillGet : MsgBase
    {
        public int userId;
        public int seatId;
        public int fishId;

        public MsgDrillGet(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            this.userId = this.Int(result, "userId", 0);
            this.seatId = this.Int(result, "seatId", 0);
            this.fishId = this.Int(result, "fishId", 0);
        }
    }
    /// <summary>
    /// 消息中心----发射电钻
    /// </summary>
    public class MsgDrillFire : MsgBase
    {
        public int reason;
        public int userId;
        public int seatId;
        public int drillFishId;
        public float x;
        public float y;
        public MsgDrillFire(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            this.reason = Int(result, "reason", 0);
            this.userId = this.Int(result, "userId", 0);
            this.seatId = this.Int(result, "seatId", 0);
            this.drillFishId = this.Int(result, "drill_fishId", 0);
            // loc is read as x and then y, so it must exist and hold at least two numbers.
            JArray locArray = (JArray)result.GetValue("loc");
            this.x = (float)locArray[0];
            this.y = (float)locArray[1];
        }
    }
    /// <summary>
    /// 消息中心----命中
    /// </summary>
    public class MsgDrillHit : MsgBase
    {
        public int userId;
        public int seatId;
        public int fishId;
        public int isCatched;
        public int leftEnegy;
        public int gain;
        public int weaponId;
        public int drillFishId;

        public List<MsgCommonItem> items = new List<MsgCommonItem>();
        public MsgDrillHit(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            this.userId = this.Int(result, "userId", 0);
            this.seatId = this.Int(result, "seatId", 0);
            // Several server keys differ from the field names here: fId, leftEnergy and wpId.
            this.fishId = this.Int(result, "fId", 0);
            this.isCatched = this.Int(result, "isCatched", 0);
            this.leftEnegy = this.Int(result, "leftEnergy", 0);
            this.weaponId = this.Int(result, "wpId", 0);
            this.drillFishId = this.Int(result, "drill_fishId", 0);

            // gain arrives as a nested object, and only its chip value is used. That value sets
            // the gain field and also seeds the items list.
            JObject gainObj = (JObject)result.GetValue("gain");
            this.gain = this.Int(gainObj, "chip", 0);

            // items holds exactly one entry, item id 1 with the chip gain. gain has to be assigned
            // first, or the entry would carry 0.
            MsgCommonItem item = new MsgCommonItem();
            item.itemId = 1;
            item.itemCount = gain;
            items.Add(item);
        }
    }
    /// <summary>
    /// 消息中心----结束
    /// </summary>
    public class MsgDrillOver : MsgBase
    {
        public int userId;
        public int seatId;
        public int drillFishId;
        public MsgDrillOver(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            this.userId = this.Int(result, "userId", 0);
            this.seatId = this.Int(result, "seatId", 0);
            this.drillFishId = this.Int(result, "drill_fishId", 0);
        }

    }
    /// <summary>
    /// 消息中心----爆炸
    /// </summary>
    public class MsgDrillExplode : MsgBase
    {
        public int userId;
        public int seatId;
        public float x;
        public float y;
        public int gain;
        public int weaponId;
        public int drillFishId;
        /// <summary>
        /// Maps each caught fish id to the count taken from catchedFids.
        /// </summary>
        public Dictionary<int, int> items = new Dictionary<int, int>();

        public MsgDrillExplode(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");

            this.userId = this.Int(result, "userId", 0);
            this.seatId = this.Int(result, "seatId", 0);
            this.gain = this.Int(result, "gain", 0);
            this.weaponId = this.Int(result, "wpId", 0);
            this.drillFishId = this.Int(result, "drill_fishId", 0);

            // Same two-number loc layout as the fire reply: x from index 0, y from index 1.
            JArray locArray = (JArray)result.GetValue("loc");
            this.x = (float)locArray[0];
            this.y = (float)locArray[1];

            // catchedFids maps fish ids, written as string keys, to counts. Each key is parsed to
            // int, and its count is read back through Int using the parsed key's string. For
            // example, "12": 3 adds items[12] = 3.
            JObject jsonFish = (JObject)result.GetValue("catchedFids");
            foreach (KeyValuePair<string, JToken> kv in jsonFish)
            {
                var key = int.Parse(kv.Key.ToString());
                var itemCount = this.Int(jsonFish, key.ToString(), 0);
                items.Add(key, itemCount);
            }
        }
    }

    /// <summary>
    /// 端午活动第一阶段顶动数据
    /// </summary>
    public class MsgDuanWuActiveInfo : MsgBase
    {
        public int gameId;

        public int userId;

        public int vipLevel;

        public bool hasGotVipBox;

        //可以领取的宝箱数
        public int boxCount;

        //开始时间
        public int startTimes = 0;

        //结束时间
        public int endTime;

        public MsgDuanWuActiveInfo(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            this.gameId = this.Int(result, "gameId", 0);
            this.userId = this.Int(result, "userId", 0);
            // The activity data sits two levels down, under result.info.info. The outer info
            // object is cast and dereferenced directly, so it must exist.
            JObject info = (JObject)((JObject)result.GetValue("info")).GetValue("info");
            this.vipLevel = this.Int(info, "vipLevel", 0);
            this.endTime = this.Int(info, "endTime", 0);
            this.startTimes = this.Int(info, "startTime", 0);
            this.hasGotVipBox = this.Bool(info, "hasGotVipBox", false);
            this.boxCount = this.Int(info, "boxCount", 0);
        }
    }

    /// <summary>
    /// 端午活动宝箱领取
    /// </summary>
    public class MsgDuanWuActiveReward : MsgBase
    {
        public int gameId;

        public int userId;

        public int actId;

        public int code;

        public List<MsgGiftItem> rewards = new List<MsgGiftItem>();

        public MsgDuanWuActiveReward(JObject obj) {
            //{"msgName":"activityHandler.activity_reward","result":{"gameId":102,"userId":100235,"actId":2,"code":0,"reward":[{"name":"user:chip","count":100000000}]}}
            JObject result = (JObject)obj.GetValue("result");
            this.gameId = this.Int(result, "gameId", 0);
            this.userId = this.Int(result, "userId", 0);
            this.actId = this.Int(result, "actId", 0);
            this.code = this.Int(result,"code",0);
            // reward must be present. Each entry's name is converted by Config.GetItemId and
            // paired with its count, unlike the hand-written name rules in the buy and lottery
            // replies.
            JArray reward = (JArray)result.GetValue("reward");
            for (int i = 0; i < reward.Count;i++) {
                JObject temp = (JObject)reward[i];
                int count = this.Int(temp, "count", 0);
                MsgGiftItem giftitem = new MsgGiftItem(Config.GetItemId(this.String(temp, "name", "")), count);
                rewards.Add(giftitem);
            }
        }
    }

    /// <summary>
    /// 端午活动的购买消息
    /// </summary>
    public class MsgDuanWuActiveBuy : MsgBase
    {
        public int gameId;
        public int userId;
        public int code;
        public int superBoxCount;

        public List<MsgGiftItem> rewards = new List<MsgGiftItem>();

        public MsgDuanWuActiveBuy(JObject obj) {
            //{"msgName":"activityHandler.buyVip","result":{"gameId":102,"userId":100235,"code":0,"res":{"rewards":[{"name":"user:diamond","count":2}],"superBoxCount":10}}}
            JObject result = (JObject)obj.GetValue("result");
            this.gameId = this.Int(result, "gameId", 0);
            this.userId = this.Int(result, "userId", 0);
            this.code = this.Int(result, "code", 0);
            Debug.Log("MsgDuanWuActiveBuy");

            JObject res = (JObject)result.GetValue("res");
            this.superBoxCount = this.Int(res, "superBoxCount", 0);
            // rewards is optional here: without it the list stays empty, but superBoxCount is
            // still read. res itself must exist, because it is indexed before any check.
            if(res["rewards"] != null)
            {
                JArray rewards = (JArray)res.GetValue("rewards");
                for (int i = 0; i < rewards.Count; i++)
                {
                    JObject temp = (JObject)rewards[i];
                    string item = this.String(temp, "name", "");
                    int itemCount = this.Int(temp, "count", 0);
                    int itemId = 0;
                    // user:chip maps to 101, user:diamond to 102, and item:N to N minus 10000, so
                    // item:10025 gives 25. Any other name, such as user:coupon, keeps id 0 but is
                    // still added with its count.
                    if (item == "user:chip")
                    {
                        itemId = 101;
                    }
                    else if (item == "user:diamond")
                    {
                        itemId = 102;
                    }
                    else if (item.Split(':')[0] == "item")
                    {
                        itemId = int.Parse(item.Split(':')[1]) - 10000;
                    }
                    MsgGiftItem giftitem = new MsgGiftItem(itemId, itemCount);
                    this.rewards.Add(giftitem);
                }
            }
        }



    }

    /// <summary>
    /// 端午活动抽奖消息
    /// </summary>
    public class MsgDuanWuActiveLottery : MsgBase
    {
        public int gameId;
        public int userId;
        public string zongziType;
        //0成功, 1没有宝箱可抽,,,2没有vip
        public int code;
        public List<MsgGiftItem> rewards = new List<MsgGiftItem>();

        public MsgDuanWuActiveLottery(JObject obj) {

            //{"msgName":"activityHandler.lottery","result":{"gameId":102,"userId":100235,"zongziType":"普通","code":0,"reward":[{"name":"user:chip","count":100000},{"name":"user:diamond","count":1}]}}
            JObject result = (JObject)obj.GetValue("result");
            this.gameId = this.Int(result, "gameId", 0);
            this.userId = this.Int(result, "userId", 0);
            this.zongziType = this.String(result, "zongziType", "");
            this.code = this.Int(result, "code", 0);
            // Uses the same name-to-id rules as the buy reply, but reward is required here rather
            // than optional, because Count is read unconditionally.
            JArray rewards = (JArray)result.GetValue("reward");
            for (int i = 0; i < rewards.Count; i++) {
                JObject temp = (JObject)rewards[i];
                string item = this.String(temp, "name", "");
                int itemCount = this.Int(temp, "count", 0);
                int itemId = 0;
                if (item == "user:chip")
                {
                    itemId = 101;
                }
                else if (item == "user:diamond")
                {
                    itemId = 102;
                }
                else if (item.Split(':')[0] == "item")
                {
                    itemId = int.Parse(item.Split(':')[1]) - 10000;
                }
                MsgGiftItem giftitem = new MsgGiftItem(itemId, itemCount);
                this.rewards.Add(giftitem);
            }
        }
    }
    /// <summary>
    /// 端午活动排行榜消息
    /// </summary>
    public class MsgDuanWuSuperList : MsgBase
    {
        public class RewardData
        {
            //奖励时间
            public string rewardDate;
            //头像
            public string userIcon;
            //名字
            public string userName;
            //vip
            public int vip_level;
            //等级
            public int uLevel;
        }
        public int gameId;

        public int userId;

        public List<RewardData> listData;

        public MsgDuanWuSuperList(JObject obj) {
            JObject result = (JObject)obj.GetValue("result");
            this.gameId = this.Int(result, "gameId", 0);
            this.userId = this.Int(result, "userId", 0);
            // rewardList must be present. Each entry becomes one RewardData in the received order,
            // with "" and 0 passed as the fallbacks for its fields.
            JArray rewardsList = (JArray)result.GetValue("rewardList");
            this.listData = new List<RewardData>();
            for (int i = 0; i < rewardsList.Count;i++) {
                RewardData d = new RewardData();
                JObject temp = (JObject)rewardsList[i];
                d.rewardDate = this.String(temp, "rewardDate", "");
                d.userIcon = this.String(temp, "userIcon", "");
                d.userName = this.String(temp, "userName", "");
                d.vip_level = this.Int(temp, "vip_level", 0);
                d.uLevel = this.Int(temp, "uLevel", 0);
                this.listData.Add(d);
            }


        }
    }

    /// <summary>
    /// 活动开始连续登陆信息
    /// </summary>
    public class MsgFestivalCheckInInfo : MsgBase
    {
        public class FestivalInfo {
            //现在的时间
            public long now_time;
            //活动开始时间
            public long start_time;
            //活动结束时间
            public long end_time;
            //是否限制渔场  1限制  2非限制
            public int is_gun_limit;
            //是否已领取 1已领取  0未领取
            public int has_got;
            //连续签到的天数
            public int checkIn_id;
        }

        public int userId;
        public int gameId;

        public FestivalInfo festivalInfo;
        public MsgFestivalCheckInInfo(JObject obj) {
            //{"msgName":"boon.bonusUserRoomHandler.festivalCheckIn","result":{"activity_info":{"now_time":1508808805405,"start_time":0,"end_time":0,"is_gun_limit":0,"has_got":0,"checkIn_id":0},"userId":100314,"gameId":102}} 
            JObject result = (JObject)obj.GetValue("result");
            this.userId = this.Int(result, "userId", 0);
            this.gameId = this.Int(result, "gameId", 0);
            // All six values come from activity_info, which must be present. now_time, start_time
            // and end_time are read with Long, because values such as 1508808805405 exceed the int
            // range.
            JObject actinfo = (JObject)result.GetValue("activity_info");
            this.festivalInfo = new FestivalInfo();
            this.festivalInfo.now_time = this.Long(actinfo, "now_time", 0);
            this.festivalInfo.start_time = this.Long(actinfo, "start_time", 0);
            this.festivalInfo.end_time = this.Long(actinfo, "end_time", 0);
            this.festivalInfo.is_gun_limit = this.Int(actinfo, "is_gun_limit", 0);
            this.festivalInfo.has_got = this.Int(actinfo, "has_got", 0);
            this.festivalInfo.checkIn_id = this.Int(actinfo, "checkIn_id", 0);
        }
    }

    /// <summary>
    /// 活动领奖消息
    /// </summary>
    public class MsgFestivalCheckInRewards : MsgBase{
        public int userId;
        public int gameId;

        public int code;
        //奖励的数值key val
        public Dictionary<int, int> rewards = new Dictionary<int,int>();

        public MsgFestivalCheckInRewards(JObject obj){
            //{"msgName":"boon.bonusUserRoomHandler.festivalCheckInGetReward","result":{"userId":100314,"res_reward":[{"name":"item:10025","count":1}],"gameId":102,"res_code":0}}
            JObject result = (JObject)obj.GetValue("result");
            this.userId = this.Int(result, "userId", 0);
            this.gameId = this.Int(result, "gameId", 0);
            // The status comes from res_code, not code, and the rewards from res_reward.
            this.code = this.Int(result, "res_code", 0);

            JArray reward = (JArray)result.GetValue("res_reward");
            for (int i = 0; i < reward.Count;i++ ){
                JObject temp = (JObject)reward[i];
                int count = this.Int(temp, "count",0);
                int key = 0;
                // user:chip and user:diamond map to 101 and 102. Every other name is split on
                // ":1", and its second piece is parsed, so the sample's item:10025 gives key 25. A
                // name without that separator has no second piece, and the index throws.
                if(this.String(temp,"name","").Equals("user:chip")){
                    key = 101;
                }else if(this.String(temp,"name","").Equals("user:diamond")){
                    key = 102;
                }else{
                    key = int.Parse(this.String(temp, "name", "").Split(new string[] { ":1" }, StringSplitOptions.None)[1]);
                }
                // Dictionary.Add throws when two entries map to the same key, so two rewards that
                // resolve to the same id cannot both be stored.
                this.rewards.Add(key,count);
            }
            

            
        }
    }

    /**
     * 钻炮等级消息
     * @return
     */
    public class MsgFishGameData : MsgBase
    {
        public int gunLevel;//钻炮等级
                            //多了两个元素
        public int exp;
        public int level;
        public int lotteryFishNum;
        public int lotteryPool;
        //引导
        public int userGuideStep;
        //幸运转盘相关
        public int luckyTurntableTimes;
        //奇幻珠穆琅玛服饰
        public int dressWing;
        public MsgFishGameData(JObject obj)
        {
            //{"msgName":"canonUpgrade.gunHandler.getUserGameInfo","result":{"result":0,"nowAwardGunLevel":[],"gdata":{"gunLevel":1,"exp":0,"level":0,"lotteryFishNum":0,"lotteryPool":0,"userGuideStep":0,"luckyTurntableTimes":0,"dressWing":"20001"}}}
            JObject result = (JObject)((JObject)obj.GetValue("result")).GetValue("gdata");
            this.gunLevel = this.Int(result, "gunLevel", 0);
            this.exp = this.Int(result, "exp", 0);
            this.level = this.Int(result, "level", 0);
            this.lotteryFishNum = this.Int(result, "lotteryFishNum", 0);
            this.lotteryPool = this.Int(result, "lotteryPool", 0);
            this.userGuideStep = this.Int(result, "userGuideStep", 0);
            this.luckyTurntableTimes = this.Int(result, "luckyTurntableTimes", 0);
            // Only the remainder below 10000 is kept, so a dressWing of 20001 becomes 1 and a
            // value below 10000 is unchanged.
            this.dressWing = this.Int(result, "dressWing", 0) % 10000;
        }
    }


    //鱼阵同步
    public class MsgFishSync : MsgBase
    {
        public class Group
        {
            public string grpId;
            public double enT;//鱼阵消失
            public int fishesStartId;//阵中鱼的起始id，当前id*100+fishesStartId
            public List<int> died = new List<int>();//已死亡的鱼
        }



        public double nowServerTime;
        public double frozenTime;
        public List<Group> groups = new List<Group>();

        public MsgFishSync(JObject obj)
        {
            // {"msgName":"scene.fishHandler.userCatch_sync","result":{"nowServerTime":1513254098710,"frozenTime":0,"groups":[{"grpId":"ZhenF06","enT":1513254107890,"fishesStartId":8,"died":[1]},{"grpId":"ZhenBL3","enT":1513254107848,"fishesStartId":9,"died":[1]}]}}
            JObject result = (JObject)obj.GetValue("result");
            // Times are read as doubles because values such as 1513254098710 exceed the int range.
            this.nowServerTime = this.Double(result, "nowServerTime", 0);
            this.frozenTime = this.Double(result, "frozenTime", 0);

            JArray jaGroups = (JArray)result.GetValue("groups");
            for (int i = 0; i < jaGroups.Count; i++)
            {
                JObject jChild = (JObject)jaGroups[i];
                Group group = new Group();
                group.grpId = this.String(jChild, "grpId", "");
                group.enT = this.Double(jChild, "enT", 0);
                group.fishesStartId = this.Int(jChild, "fishesStartId", 0);

                // Every group must carry a died array. Its ids are copied in order into that
                // group's own fresh list.
                JArray jaDied = (JArray)jChild.GetValue("died");
                for (int j = 0; j < jaDied.Count; j++)
                {
                    int died_fish_id = (int)jaDied[j];
                    group.died.Add(died_fish_id);
                }

                groups.Add(group);
            }

        }
    }

    /// <summary>
    /// 任务新手引导--可以开始任务
    /// </summary>
    public class MsgFishCanStartTask : MsgBase
    {
        public int code;
        public int userId;
        public int gameId;
        //当前可开始的任务id
        public int id;
        //当前完成进度
        public int progress;
        //0未开始任务 1已经开始任务，但未完成  2完成任务，没有领取礼物
        public int state;
        //完成任务需要的总进度
        public int total;
        public int rewardMutiple;
        public bool isFinalTask;


        public MsgFishCanStartTask(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            this.userId = this.Int(result, "userId", 0);
            this.gameId = this.Int(result, "gameId", 0);
            this.code = this.Int(result, "code", 0);
            // The task values come from the nested res object, while code, userId and gameId stay
            // on result. res is passed to the helpers without a check.
            JObject res = (JObject)result.GetValue("res");
            this.id = this.Int(res, "id", 0);
            this.progress = this.Int(res, "progress", 0);
            this.state = this.Int(res, "state", 0);
            this.total = this.Int(res, "total", 0);
            this.rewardMutiple = this.Int(res, "rewardMutiple", 0);
            this.isFinalTask = this.Bool(res, "isFinalTask", false);

        }
    }
    /// <summary>
    /// 消息中心----- 当前任务狀態
    /// </summary>
    public class MsgFishTaskInfo : MsgBase
    {
        public int code;
        public int userId;
        public int gameId;
        //当前可开始的任务id
        public int id;
        //当前完成进度
        public int progress;
        //0未开始任务 1已经开始任务，但未完成  2完成任务，没有领取礼物
        public int state;
        //完成任务需要的总进度
        public int total;
        public int notifyChipCount;
        public int rewardMutiple;
        public bool isFinalTask;


        public MsgFishTaskInfo(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            this.userId = this.Int(result, "userId", 0);
            this.gameId = this.Int(result, "gameId", 0);
            this.code = this.Int(result, "code", 0);
            JObject real_result = (JObject)result.GetValue("res");
            // notifyChipCount is set only when res carries it, and otherwise keeps its initial 0.
            // The other task fields are read unconditionally. Indexing res here also means res
            // must exist, since indexing a null object throws.
            if (real_result["notifyChipCount"] != null)
            {
                this.notifyChipCount = this.Int(real_result, "notifyChipCount", 0);
            }

            this.id = this.Int(real_result, "id", 0);
            this.progress = this.Int(real_result, "progress", 0);
            this.state = this.Int(real_result, "state", 0);
            this.total = this.Int(real_result, "total", 0);
            this.rewardMutiple = this.Int(real_result, "rewardMutiple", 0);
            this.isFinalTask = this.Bool(real_result, "isFinalTask", false);

        }
    }

    /// <summary>
    /// 消息中心----任务成功完成或开始任务
    /// </summary>
    public class MsgRefreshFishTaskInfo : MsgBase
    {
        public int code;
        public int userId;
        public int gameId;
        //当前可开始的任务id
        public int id;
        //当前完成进度
        public int progress;
        //0未开始任务 1已经开始任务，但未完成  2完成任务，没有领取礼物
        public int state;
        //完成任务需要的总进度
        public int total;
        public int rewardMutiple;
        public bool isFinalTask;

        /// <summary>
        /// Reads the same res layout as MsgFishCanStartTask, without the optional notifyChipCount
        /// that MsgFishTaskInfo checks for.
        /// </summary>
        public MsgRefreshFishTaskInfo(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            this.userId = this.Int(result, "userId", 0);
            this.gameId = this.Int(result, "gameId", 0);
            this.code = this.Int(result, "code", 0);
            JObject real_result = (JObject)result.GetValue("res");

            this.id = this.Int(real_result, "id", 0);
            this.progress = this.Int(real_result, "progress", 0);
            this.state = this.Int(real_result, "state", 0);
            this.total = this.Int(real_result, "total", 0);
            this.rewardMutiple = this.Int(real_result, "rewardMutiple", 0);
            this.isFinalTask = this.Bool(real_result, "isFinalTask", false);
        }
    }
}
