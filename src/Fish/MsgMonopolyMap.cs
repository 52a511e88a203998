/*
 * Turns server JSON replies into plain message objects for the Monopoly board, daily and monthly
 * rewards, activity and battery updates, the newbie reward, the shop list and the New Year events.
 * Each constructor takes the whole reply, reads its "result" object and copies values into public
 * fields, often through the inherited Int, String, Float, Bool, Long and Double helpers. Item
 * names are usually turned into ids with Config.GetItemId. Some constructors also act on shared
 * state: MsgMonopolyMove reads MonopolyData, MsgNewBieRewardInfo reads Game.roomId, and
 * MsgNewShopList pushes products into ShopData.inst. MsgMonopolyMove and MsgMonopolyGetDailyReward
 * also register property events through HandlerPlayerProperty.inst and keep the returned ids.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace Fish
{
    /// <summary>
    /// Holds the Monopoly board layout from result.maps, plus the player's position, lottery count,
    /// final and per-mission rewards, the mission bonus ratio and the remaining activity time.
    /// </summary>
    public class MsgMonopolyMap : MsgBase
    {
        public MsgMonopolyMap(JObject jobj)
        {
            JObject result = (JObject)jobj.GetValue("result");
            JObject maps = (JObject)result.GetValue("maps");
            // When code is nonzero the constructor returns here. pointers, rewards and
            // finalRewards stay null, while transfers and missionRewards keep their empty field
            // initializers.
            code = Int(result, "code");
            if (code != 0)
                return;

            mission_id = Int(maps, "mission_id");
            // Array "10001" is copied element by element into pointers, and each JToken is
            // explicitly cast to int.
            JArray pointers = (JArray)maps.GetValue("10001");
            this.pointers = new int[pointers.Count];
            for (int i = 0; i < pointers.Count; i++)
            {
                this.pointers[i] = (int)pointers[i];
            }

            // Array "10002" is copied the same way into rewards. Its length is independent of
            // pointers.
            JArray rewards = (JArray)maps.GetValue("10002");
            this.rewards = new int[rewards.Count];
            for (int i = 0; i < rewards.Count; i++)
            {
                this.rewards[i] = (int)rewards[i];
            }

            fianlIndex = Int(maps, "10003");

            // "10004" is an object whose property names are integer strings. For example {"5": 12}
            // yields transfers[5] = 12. This assignment replaces the dictionary from the field
            // initializer. Keys that parse to the same number, such as "5" and "05", would make
            // Add throw.
            JObject transfer = (JObject)maps.GetValue("10004");
            transfers = new Dictionary<int, int>();
            foreach (var item in transfer)
            {
                transfers.Add(int.Parse(item.Key), (int)item.Value);
            }

            // pos and lottery_count come from result itself, not from maps.
            pos = Int(result, "pos");
            lottery_count = Int(result, "lottery_count");

            // finalRewards is created before the null check, so a reply without
            // final_mission_prize leaves it as an empty list rather than null.
            finalRewards = new List<MonoPolyRewardItem>();
            JArray final_mission_prize = (JArray)result.GetValue("final_mission_prize");
            if (final_mission_prize != null)
            {
                for (int i = 0; i < final_mission_prize.Count; i++)
                {
                    JObject c = (JObject)final_mission_prize[i];
                    int itemId = Config.GetItemId(String(c, "name"));
                    int itemCount = Int(c, "count");

                    MonoPolyRewardItem reward = new MonoPolyRewardItem();
                    reward.itemId = itemId;
                    reward.itemCount = itemCount;
                    finalRewards.Add(reward);
                }
            }

            // Each entry of mission_prize_summary is itself an array, and it becomes one inner
            // list. missionRewards[i] therefore holds the items of summary entry i, in the reply's
            // order.
            JArray mission_prize_summary = (JArray)result.GetValue("mission_prize_summary");
            if (mission_prize_summary != null)
            {
                for (int i = 0; i < mission_prize_summary.Count; i++)
                {
                    List<MonoPolyRewardItem> rewards1 = new List<MonoPolyRewardItem>();
                    JArray mission_rewards = (JArray)mission_prize_summary[i];
                    for (int j = 0; j < mission_rewards.Count; j++)
                    {
                        JObject c = (JObject)mission_rewards[j];
                        int itemId = Config.GetItemId(String(c, "name"));
                        int itemCount = Int(c, "count");

                        MonoPolyRewardItem reward = new MonoPolyRewardItem();
                        reward.itemId = itemId;
                        reward.itemCount = itemCount;
                        rewards1.Add(reward);
                    }

                    this.missionRewards.Add(rewards1);
                }
            }

            // mission_add_ratio is stored as a float in addition.
            this.addition = Float(result, "mission_add_ratio");
            activityLeftSeconds = Int(result, "left_seconds");
        }

        public int code;
        public int mission_id;
        public int[] pointers;
        public int[] rewards;
        public int fianlIndex;
        public int pos;
        public int lottery_count;
        public List<MonoPolyRewardItem> finalRewards;
        public float addition;
        public int activityLeftSeconds;
        /// <summary>
        /// This initializer only matters on the early-return path; a successful parse replaces it.
        /// </summary>
        public Dictionary<int, int> transfers = new Dictionary<int, int>();
        /// <summary>
        /// Because this is initialized at declaration, it is never null, even when code is nonzero.
        /// </summary>
        public List<List<MonoPolyRewardItem>> missionRewards = new List<List<MonoPolyRewardItem>>();
    }

    /// <summary>
    /// Holds the outcome of one board move: the spin number, mission prizes, the path of cells and
    /// one reward list per step. Parsing also registers property events for item rewards.
    /// </summary>
    public class MsgMonopolyMove : MsgBase
    {
        public MsgMonopolyMove(JObject jobj)
        {
            JObject result = (JObject)jobj.GetValue("result");
            code = Int(result, "code");

            if (code != 0)
                return;

            // Everything after the code check is read from move_result, not from result.
            JObject move_result = (JObject)result.GetValue("move_result");
            spinNum = Int(move_result, "spin_num");

            // Mission prizes here are plain items, and no property event is registered for them.
            JArray mission_prize = (JArray)move_result.GetValue("mission_prize");
            if (mission_prize != null)
            {
                for (int i = 0; i < mission_prize.Count; i++)
                {
                    JObject m = (JObject)mission_prize[i];
                    int itemId = Config.GetItemId(String(m, "name"));
                    int itemCount = Int(m, "count");

                    MonoPolyRewardItem reward = new MonoPolyRewardItem();
                    reward.itemId = itemId;
                    reward.itemCount = itemCount;
                    cur_mission_prize.Add(reward);
                }
            }

            // move_path_list is copied in order into move_list.
            JArray move_path_list = (JArray)move_result.GetValue("move_path_list");
            move_list = new int[move_path_list.Count];
            for (int i = 0; i < move_path_list.Count; i++)
            {
                move_list[i] = (int)move_path_list[i];
            }

            // Every entry appends exactly one list to move_rewards, including "empty" entries,
            // which add an empty list. This keeps move_rewards[i] aligned with
            // move_reward_list[i].
            JArray move_reward_list = (JArray)move_result.GetValue("move_reward_list");
            if (move_reward_list != null)
            {
                for (int i = 0; i < move_reward_list.Count; i++)
                {
                    JObject d = (JObject)move_reward_list[i];
                    List<MonoPolyRewardItem> rewards = new List<MonoPolyRewardItem>();

                    string _type = String(d, "type");
                    if (_type == "empty")
                    {
                        move_rewards.Add(rewards);
                        continue;
                    }

                    // Maps the type string to a number: "common" gives 0, "ratio" gives 1,
                    // "mission" gives 2. Any other string leaves 0, so it is handled like
                    // "common".
                    int type = 0;
                    switch (_type)
                    {
                        case "common":
                            type = 0;
                            break;
                        case "ratio":
                            type = 1;
                            break;
                        case "mission":
                            type = 2;
                            break;
                    }

                    // Item rewards (types 0 and 2) read the "reward" array. Each item registers a
                    // property event with first argument 40, and the returned id is stored in
                    // evtId.
                    if (type == 0 || type == 2)
                    {
                        JArray reward_ = (JArray)d.GetValue("reward");
                        for (int j = 0; j < reward_.Count; j++)
                        {
                            JObject c = (JObject)reward_[j];
                            int itemId = Config.GetItemId(String(c, "name"));
                            int itemCount = Int(c, "count");

                            MonoPolyRewardItem reward = new MonoPolyRewardItem();
                            reward.type = type;
                            reward.itemId = itemId;
                            reward.itemCount = itemCount;
                            reward.evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(40,
                                itemCount, itemId);
                            rewards.Add(reward);
                        }

                        // For a mission reward, when MonopolyData.missionId equals the count of
                        // MonopolyData.mission_rewards (for example both are 3), events with first
                        // argument 0 are also registered for every item in
                        // MonopolyData.finalRewards. Their ids are discarded. This depends on
                        // MonopolyData being filled before the move is parsed.
                        if (type == 2 && MonopolyData.missionId == MonopolyData.mission_rewards.Count)
                        {
                            List<MonoPolyRewardItem> finalRewards = MonopolyData.finalRewards;
                            for (int j = 0; j < finalRewards.Count; j++)
                            {
                                MonoPolyRewardItem reward = finalRewards[j];
                                HandlerPlayerProperty.inst.RegisterPropertyEvent(0,
                                    reward.itemCount, reward.itemId);
                            }
                        }
                    }
                    else
                    {
                        // A "ratio" reward is a single item that carries only type and addition.
                        // "reward" is read here as a float, not an array, and no event is
                        // registered.
                        MonoPolyRewardItem reward = new MonoPolyRewardItem();
                        reward.type = type;
                        reward.addition = Float(d, "reward");
                        rewards.Add(reward);
                    }

                    move_rewards.Add(rewards);
                }
            }

            // lottery_count is read after all reward events are registered.
            lottery_count = Int(move_result, "lottery_count");
        }

        public int code;
        public int spinNum;
        public List<MonoPolyRewardItem> cur_mission_prize = new List<MonoPolyRewardItem>();
        public int lottery_count;
        public int[] move_list;
        public List<List<MonoPolyRewardItem>> move_rewards = new List<List<MonoPolyRewardItem>>();
    }

    /// <summary>
    /// Carries the daily reward status: total and daily use counts, the seconds left, the received
    /// flag, the task id and the reward items.
    /// </summary>
    public class MsgMonopolyNotifyDailyReward : MsgBase
    {
        public int gameId;
        public int userId;
        public MsgMonopolyNotifyDailyReward(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            // gameId, userId and code are read before the code check, so they are set even on
            // failure.
            gameId = Int(result, "gameId");
            userId = Int(result, "userId");
            this.code = Int(result, "code");

            if (code != 0)
                return;

            this.totalCount = Int(result, "totalCount");
            this.dayUseCount = Int(result, "dayUseCount");
            this.leftSeconds = Int(result, "leftSeconds");
            this.recvFlag = Bool(result, "recvFlag");
            this.task_id = Int(result, "task_id");
            // Items are only listed here; unlike MsgMonopolyGetDailyReward, no property events are
            // registered.
            JArray reward = (JArray)result.GetValue("reward");
            if (reward != null)
            {
                for (int i = 0; i < reward.Count; i++)
                {
                    JObject o1 = (JObject)reward[i];
                    int itemId = Config.GetItemId(String(o1, "name"));
                    int itemCount = Int(o1, "count");
                    MonoPolyRewardItem rewardItem = new MonoPolyRewardItem();
                    rewardItem.itemId = itemId;
                    rewardItem.itemCount = itemCount;
                    items.Add(rewardItem);
                }
            }
        }

        public int code;
        public int totalCount;
        public int dayUseCount;
        public bool recvFlag;
        public int leftSeconds;
        public int task_id;
        public List<MonoPolyRewardItem> items = new List<MonoPolyRewardItem>();
    }

    /// <summary>
    /// Parses a claimed daily reward into items and registers a property event for each one.
    /// </summary>
    public class MsgMonopolyGetDailyReward : MsgBase
    {
        public int gameId;
        public int userId;


        public MsgMonopolyGetDailyReward(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");

            code = Int(result, "code");
            if (code != 0)
                return;

            JArray reward = (JArray)result.GetValue("reward");
            if (reward != null)
            {
                for (int i = 0; i < reward.Count; i++)
                {
                    JObject o1 = (JObject)reward[i];
                    int itemId = Config.GetItemId(String(o1, "name"));
                    int itemCount = Int(o1, "count");
                    MonoPolyRewardItem rewardItem = new MonoPolyRewardItem();
                    rewardItem.itemId = itemId;
                    rewardItem.itemCount = itemCount;
                    // Each item registers a property event with first argument 40 and keeps the
                    // returned id in evtId, the same way item rewards are handled in
                    // MsgMonopolyMove.
                    rewardItem.evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(40,
                        itemCount, itemId);
                    items.Add(rewardItem);
                }
            }
        }

        public List<MonoPolyRewardItem> items = new List<MonoPolyRewardItem>();
        public int code;
    }

    /// <summary>
    /// Parses a monthly reward into gift items and an optional artifact addition.
    /// </summary>
    public class MsgMonthMemReward : MsgBase
    {
        public int code;
        public MsgArtifactAddition artifactAddition;
        public List<MsgGiftItem> rewards = new List<MsgGiftItem>();
        public MsgMonthMemReward(JObject msgObj)
        {
            JObject result = (JObject)msgObj.GetValue("result");
            this.code = Int(result, "code");
            if (code != 0)
                return;

            JArray reward = (JArray)result.GetValue("reward");
            for (int i = 0; i < reward.Count; i++)
            {
                JObject obj = (JObject)reward[i];
                int count = Int(obj, "count");
                // The item id arrives as a prefixed string and is mapped by hand here rather than
                // through Config.GetItemId.
                string itemId = String(obj, "itemId");
                int id = 0;
                // "user:chip" maps to 101 and "user:diamond" maps to 102. "item:N" maps to N minus
                // 10000, so "item:10012" gives 12. Any other string leaves id at 0. A non-numeric
                // part after "item:" makes int.Parse throw.
                if (itemId == "user:chip")
                {
                    id = 101;
                }
                else if (itemId == "user:diamond")
                {
                    id = 102;
                }
                else if (itemId.Split(':')[0] == "item")
                {
                    id = int.Parse(itemId.Split(':')[1]) - 10000;
                }

                var item = new MsgGiftItem(id, count);
                rewards.Add(item);
            }

            // artifactAddition is built only when artifact_addition exists and contains itemId;
            // otherwise it stays null. ratio is cast straight to int.
            if (result["artifact_addition"] != null)
            {
                JObject art = (JObject)result.GetValue("artifact_addition");
                if (art["itemId"] != null)
                {
                    artifactAddition = new MsgArtifactAddition();
                    artifactAddition.itemId = Config.GetItemId((string)art.GetValue("itemId"));
                    artifactAddition.ratio = (int)art.GetValue("ratio");
                }
            }
        }
    }

    /// <summary>
    /// Lists the activity names from openNewAct along with action and gameId. There is no code
    /// check.
    /// </summary>
    public class MsgNewActivityUpdate : MsgBase
    {
        public string action;
        public int gameId;

        public MsgNewActivityUpdate(JObject obj)
        {
            JObject resultObj = (JObject)obj.GetValue("result");
            action = String(resultObj, "action");
            gameId = Int(resultObj, "gameId");
            // Each array element is cast to string and appended in order to openNewAct.
            JArray openNewAcct = (JArray)resultObj.GetValue("openNewAct");
            for (int i = 0; i < openNewAcct.Count; i++)
            {
                string actName = (string)openNewAcct[i];
                openNewAct.Add(actName);
            }
        }

        public List<string> openNewAct = new List<string>();
    }

    /// <summary>
    /// Copies code, gameId, userId and rareGunId from result, with no early return on a nonzero
    /// code.
    /// </summary>
    public class MsgNewBattreryLevelUp : MsgBase
    {
        public int code;
        public int gameId;
        public int userId;
        public int rareGunId;
        public MsgNewBattreryLevelUp(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            code = Int(result, "code");
            gameId = Int(result, "gameId");
            userId = Int(result, "userId");
            rareGunId = Int(result, "rareGunId");
        }
    }

    /// <summary>
    /// Maps reward indexes, parsed from reward names, to their counts.
    /// </summary>
    public class MsgNewBattreryReward : MsgBase
    {
        public int code;
        public int gameId;
        public int userId;
        public Dictionary<int, int> rewards = new Dictionary<int, int>();

        public MsgNewBattreryReward(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            code = Int(result, "code");
            gameId = Int(result, "gameId");
            userId = Int(result, "userId");

            JArray rewardsArray = (JArray)result.GetValue("rewards");
            for (int i = 0; i < rewardsArray.Count; i++)
            {
                JObject reward = (JObject)rewardsArray[i];
                int count = Int(reward, "count");
                // The name is split on the two-character text ":1", and the piece after the first
                // match is parsed. For example "gun:13" gives index 3. A name without ":1" makes
                // the [1] index throw.
                int index = int.Parse(String(reward, "name").Split(new string[] { ":1" }, StringSplitOptions.None)[1]);
                // Dictionary.Add throws if two rewards parse to the same index.
                rewards.Add(index, count);
            }
        }
    }

    /// <summary>
    /// Builds the newbie lottery state for the player's current room. It reads that room's
    /// configuration and then sums lottery progress over the earlier rooms that are not finished.
    /// </summary>
    public class MsgNewBieRewardInfo : MsgBase
    {
        public float rewardNum;
        public double costChip;
        public int lotteryCount;
        public List<double> costChipConfig;
        public List<float> rewardConfig;
        public long endTime;
        public bool isShow;
        public int rewardType;
        public int curRoomLotteryCount;
        public int totalConfigLength;
        public int leftLotteryCount;
        public int totalLotteryCount;
        public bool isInitConfig;
        public bool isLastRoom;
        public bool isLotteryFinish;
        public int huanquCount;
        public List<int> roomList = new List<int>();

        public MsgNewBieRewardInfo(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            JObject info = (JObject)result.GetValue("info");
            // rooms_order sets the order in which rooms are checked and defines which room is
            // last.
            JArray roomsOrderArray = (JArray)result.GetValue("rooms_order");

            for (int i = 0; i < roomsOrderArray.Count; i++)
            {
                roomList.Add((int)roomsOrderArray[i]);
            }

            // The room key is the first five characters of Game.roomId's decimal text, so a roomId
            // of 441020001 gives "44102". Fewer than five characters makes Substring throw.
            string curRoom = Game.roomId.ToString().Substring(0, 5);
            // The current room is last when it equals the final element of rooms_order. An empty
            // rooms_order makes this index throw.
            if (int.Parse(curRoom) == roomList[roomList.Count - 1])
            {
                isLastRoom = true;
            }

            // info is keyed by room number as a string. isShow is true only when the current room
            // has an entry, and that entry fills costChipConfig and rewardConfig first.
            JObject curRoomInfo = (JObject)info.GetValue(curRoom);
            if (curRoomInfo != null)
            {
                isShow = true;

                JArray curRoomCostChipConfig = (JArray)curRoomInfo.GetValue("cost_chip_conf");
                curRoomLotteryCount = Int(curRoomInfo, "lottery_count"); ;

                JArray costChipConf = (JArray)curRoomInfo.GetValue("cost_chip_conf");
                costChipConfig = new List<double>();
                for (int j = 0; j < costChipConf.Count; j++)
                {
                    costChipConfig.Add((double)costChipConf[j]);
                }

                // The per-step reward list is read from the key "fowfmpqfts" as it stands.
                JArray rewardsConfArray = (JArray)curRoomInfo.GetValue("fowfmpqfts");
                rewardConfig = new List<float>();
                for (int j = 0; j < rewardsConfArray.Count; j++)
                {
                    rewardConfig.Add((float)rewardsConfArray[j]);
                }
            }
            else
            {
                isShow = false;
            }

            // rewardNum, endTime and rewardType come from info itself, not from a room entry.
            rewardNum = Float(info, "fowfmpqft");
            endTime = Long(info, "end_time");
            rewardType = Int(info, "show_type");

            // The second pass walks rooms_order and counts only rooms that have an entry and whose
            // number is numerically no greater than the current room, whatever their position in
            // the order.
            for (int i = 0; i < roomsOrderArray.Count; i++)
            {
                int room = (int)roomsOrderArray[i];
                JObject roomInfo = (JObject)info.GetValue(room.ToString());

                if (roomInfo != null && room <= int.Parse(curRoom))
                {
                    int curroomLotteryCount = Int(roomInfo, "lottery_count");
                    JArray roomCostChipConf = (JArray)roomInfo.GetValue("cost_chip_conf");
                    JArray rewardsConfigArray = (JArray)roomInfo.GetValue("fowfmpqfts");

                    // A room counts only while its lottery_count is below the length of its
                    // cost_chip_conf. Finished rooms add nothing to any total.
                    if (curroomLotteryCount < roomCostChipConf.Count)
                    {
                        // Suppose room A has 5 configured draws with 2 done and room B has 4 with
                        // 0 done. Then totalConfigLength is 9, totalLotteryCount is 2 and
                        // leftLotteryCount is 7.
                        totalLotteryCount += curroomLotteryCount;
                        totalConfigLength += roomCostChipConf.Count;
                        leftLotteryCount = totalConfigLength - totalLotteryCount;
                        // The first qualifying room in rooms_order sets lotteryCount and costChip,
                        // and it overwrites the costChipConfig and rewardConfig taken from the
                        // current room. Later qualifying rooms add only to the totals.
                        if (!isInitConfig)
                        {
                            isInitConfig = true;
                            lotteryCount = Int(roomInfo, "lottery_count");
                            costChip = Double(roomInfo, "cost_chip");

                            costChipConfig = new List<double>();
                            for (int j = 0; j < roomCostChipConf.Count; j++)
                            {
                                costChipConfig.Add((double)roomCostChipConf[j]);
                            }

                            rewardConfig = new List<float>();
                            for (int j = 0; j < rewardsConfigArray.Count; j++)
                            {
                                rewardConfig.Add((float)rewardsConfigArray[j]);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Copies userId, gameId, code and rwd from result, with no early return on a nonzero code.
    /// </summary>
    public class MsgNewBieRewardLottery : MsgBase
    {
        public long userId;
        public int code;
        public int gameId;
        public float rwd;
        public MsgNewBieRewardLottery(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            userId = Int(result, "userId");
            gameId = Int(result, "gameId");
            code = Int(result, "code");
            rwd = Float(result, "rwd");
        }
    }

    /// <summary>
    /// Copies userId, gameId and code from result, with no early return on a nonzero code.
    /// </summary>
    public class MsgNewBieRewardHuanqu : MsgBase
    {
        public long userId;
        public int code;
        public int gameId;
        public float rwd;
        public MsgNewBieRewardHuanqu(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            userId = Int(result, "userId");
            gameId = Int(result, "gameId");
            code = Int(result, "code");
        }
    }

    /// <summary>
    /// Reads the product rows of the first shop tab and hands each one to
    /// ShopData.inst.SetShopList, so constructing this object changes the shop data.
    /// </summary>
    public class MsgNewShopList : MsgBase
    {
        public MsgNewShopList(JObject obj)
        {
            JObject result = (JObject)obj["result"];
            JArray tabs = (JArray)result["tabs"];
            // Only tabs[0] is read; any other tabs are ignored.
            JObject recomm_tab = (JObject)tabs[0];
            JArray items = (JArray)recomm_tab["items"];
            for (int i = 0; i < items.Count; i++)
            {
                // Each product is a positional array read from index 0 to index 12, so the field
                // order in the reply must match these indexes.
                JArray tmp_item = (JArray)items[i];
                ShopData.CommonProduct product = new ShopData.CommonProduct();
                product.name = (string)tmp_item[0];
                product.des = (string)tmp_item[1];
                product.icon = (string)tmp_item[2];
                product.innerId = (int)tmp_item[3];
                product.addFirstBuy = (string)tmp_item[4];
                product.addVip = (string)tmp_item[5];
                product.addHighMultiple = (string)tmp_item[6];
                product.addChipRation = (float)tmp_item[7];
                product.productId = (string)tmp_item[8];
                // Element 9 is cast to int and then to the ShopData.ProductType enum.
                product.type = (ShopData.ProductType)(int)tmp_item[9];
                // Only the exact string "exchange" selects ConchExChange; every other value
                // becomes DirectBuy.
                product.buyType = ((string)tmp_item[10] == "exchange" ? ShopData.BuyType.ConchExChange : ShopData.BuyType.DirectBuy);
                product.price = (int)tmp_item[11];
                product.number = (int)tmp_item[12];

                ShopData.inst.SetShopList(product);
            }
        }
    }

    /// <summary>
    /// Carries the New Year battle state: firecracker counts, the Nian's type and hit points,
    /// flags, VIP privileges, fish drops and the award for defeating it. There is no code check.
    /// </summary>
    public class MsgNewYearBattle : MsgBase
    {
        public int gameId;
        public int userId;
        public string action;
        public int small_firecrackers;
        public int big_firecrackers;
        public int can_get_sfirecracker;
        public int can_get_bfirecracker;
        public string nian_type;
        public int nian_hp;
        public int nian_full_hp;
        public int reason;
        public int isReceived;
        public int is_last_day;
        public int isUndead;
        public Dictionary<string, int> vipPrivilege = new Dictionary<string, int>();
        public Dictionary<string, int> fishDrop = new Dictionary<string, int>();
        public DeadAward dead_award;

        public MsgNewYearBattle(JObject obj)
        {
            JObject resultObj = (JObject)obj.GetValue("result");
            this.gameId = Int(resultObj, "gameId");
            this.userId = Int(resultObj, "userId");
            this.action = String(resultObj, "action");

            this.small_firecrackers = Int(resultObj, "small_firecrackers");
            this.big_firecrackers = Int(resultObj, "big_firecrackers");
            this.can_get_sfirecracker = Int(resultObj, "can_get_sfirecracker");
            this.can_get_bfirecracker = Int(resultObj, "can_get_bfirecracker");

            this.nian_type = String(resultObj, "nian_type");
            this.nian_hp = Int(resultObj, "nian_hp");
            this.nian_full_hp = Int(resultObj, "nian_full_hp");

            this.reason = Int(resultObj, "reason");
            this.isReceived = Int(resultObj, "isReceived");

            this.is_last_day = Int(resultObj, "is_last_day");

            this.isUndead = Int(resultObj, "isUndead");

            JObject vipPrvilege = (JObject)resultObj.GetValue("vipPrivilege");
            // Each value is turned into text and then parsed with int.Parse, so it must print as a
            // plain integer whether it is sent as a number or a string.
            foreach (var i in vipPrvilege)
            {
                vipPrivilege.Add(i.Key, int.Parse(i.Value.ToString()));
            }

            JObject fishDrop = (JObject)resultObj.GetValue("fishDrop");
            foreach (var i in fishDrop)
            {
                this.fishDrop.Add(i.Key, int.Parse(i.Value.ToString()));
            }

            JObject dead_award = (JObject)resultObj.GetValue("dead_award");
            // A DeadAward object is always created and filled from the dead_award object's count
            // and name.
            this.dead_award = new DeadAward();
            this.dead_award.count = Int(dead_award, "count");
            this.dead_award.name = String(dead_award, "name");
        }

        /// <summary>
        /// Count and item name of the award tied to the Nian's defeat in a battle update. It is a
        /// separate type from MsgNewYearHitNian.DeadAward even though the fields are the same.
        /// </summary>
        public class DeadAward
        {
            public int count;
            public string name;
        }
    }

    /// <summary>
    /// Carries the result of one hit on the Nian: the updated firecracker and hit-point state, the
    /// damage and diamond cost, the end flag, the dead award, the items won and an optional
    /// artifact addition.
    /// </summary>
    public class MsgNewYearHitNian : MsgBase
    {
        public int gameId;
        public int userId;
        public string action;
        public int reason;
        public int small_firecrackers;
        public int big_firecrackers;
        public int can_get_sfirecracker;
        public int can_get_bfirecracker;
        public string nian_type;
        public int nian_hp;
        public int nian_full_hp;
        public int changed;
        public int damage;
        public int cost_diamond;
        public int isOver;
        public List<MsgGiftItem> rwx = new List<MsgGiftItem>();
        public DeadAward dead_award;
        public MsgArtifactAddition artifactAddition;

        public MsgNewYearHitNian(JObject obj)
        {
            JObject resultObj = (JObject)obj.GetValue("result");
            this.gameId = Int(resultObj, "gameId");
            this.userId = Int(resultObj, "userId");
            this.action = String(resultObj, "action");

            this.small_firecrackers = Int(resultObj, "small_firecrackers");
            this.big_firecrackers = Int(resultObj, "big_firecrackers");
            this.can_get_sfirecracker = Int(resultObj, "can_get_sfirecracker");
            this.can_get_bfirecracker = Int(resultObj, "can_get_bfirecracker");

            this.nian_type = String(resultObj, "nian_type");
            this.nian_hp = Int(resultObj, "nian_hp");
            this.nian_full_hp = Int(resultObj, "nian_full_hp");

            this.reason = Int(resultObj, "reason");

            this.changed = Int(resultObj, "changed");
            this.damage = Int(resultObj, "damage");
            this.cost_diamond = Int(resultObj, "cost_diamond");
            this.isOver = Int(resultObj, "isOver");

            JObject dead_award = (JObject)resultObj.GetValue("dead_award");
            this.dead_award = new DeadAward();
            this.dead_award.count = Int(dead_award, "count");
            this.dead_award.name = String(dead_award, "name");

            // Each rwx entry is resolved with Config.GetItemId and stored as a MsgGiftItem, in the
            // reply's order.
            JArray rwx = (JArray)resultObj.GetValue("rwx");
            if (rwx.Count > 0)
            {
                for (int i = 0; i < rwx.Count; i++)
                {
                    JObject o1 = (JObject)rwx[i];
                    int itemId = Config.GetItemId(String(o1, "name"));
                    int itemCount = Int(o1, "count");

                    var item = new MsgGiftItem(itemId, itemCount);
                    this.rwx.Add(item);
                }
            }

            // This follows the same rule as MsgMonthMemReward: the addition is set only when
            // artifact_addition carries an itemId, and otherwise stays null.
            if (resultObj["artifact_addition"] != null)
            {
                JObject art = (JObject)resultObj.GetValue("artifact_addition");
                if (art["itemId"] != null)
                {
                    artifactAddition = new MsgArtifactAddition();
                    artifactAddition.itemId = Config.GetItemId((string)art.GetValue("itemId"));
                    artifactAddition.ratio = (int)art.GetValue("ratio");
                }
            }
        }

        /// <summary>
        /// Count and item name of the dead award in a hit result. It cannot be used in place of
        /// MsgNewYearBattle.DeadAward.
        /// </summary>
        public class DeadAward
        {
            public int count;
            public string name;
        }
    }

    /// <summary>
    /// Reports the current small and big firecracker totals along with the amounts just added
    /// (small_inc and big_inc), plus action and reason. There is no code check.
    /// </summary>
    public class MsgGetFireCracker : MsgBase
    {
        public int gameId;
        public int userId;
        public int reason;
        public int small_firecrackers;
        public int big_firecrackers;
        public int small_inc;
        public int big_inc;
        public string action;

        public MsgGetFireCracker(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            this.gameId = Int(result, "gameId");
            this.userId = Int(result, "userId");
            this.action = String(result, "action");
            this.reason = Int(result, "reason");

            this.small_firecrackers = Int(result, "small_firecrackers");
            this.big_firecrackers = Int(result, "big_firecrackers");
            this.small_inc = Int(result, "small_inc");
            this.big_inc = Int(result, "big_inc");
        }
    }
}
