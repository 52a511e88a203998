/*
 * Reads the status of the pro ball game: ball and chip counts, per-bucket amounts, current and
 * maximum collision counts for three ball kinds, their rewards and optional purchase details.
 * Unlike MsgBallinkoInfo, bucket_list, reward_a, reward_b and buy_exchange are each checked for
 * null before use. Reward names map to item ids by a fixed rule: user:chip gives 101, user:diamond
 * gives 102, and any other name is parsed from the text after ':1'.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Fish
{
    
    public class MsgBallinkoProInfo : MsgBase
    {
        public int ballNum;//球数量
        public long chipNum;//金币数量
        public List<long> bucketPool;
        public int gameId;
        public int userId;

        public bool isReconnect = false;

        public int gameType;
        public int ballAHit;
        public int ballBHit;
        public int ballCHit;
        public int ballAMaxHit;
        public int ballBMaxHit;
        public int ballCMaxHit;
        public MsgCommonItem rewardA;
        public MsgCommonItem rewardB;
        public int rewardC;
        public int price;
        public string product_id;
        public bool is_buy_exchange;
        public int remain_buy_count;
        public MsgBallinkoProInfo(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");

            gameId = Int(result, "gameId");
            ballNum = Int(result, "remain_count");
            // chipNum is filled through Int, so it stays within int range although the field is a
            // long.
            chipNum = Int(result, "total_chip_count");

            isReconnect = Bool(result, "isReconnect");
            is_buy_exchange = Bool(result, "is_buy_exchange");
            
            bucketPool = new List<long>();
            JArray jArray = (JArray)result.GetValue("bucket_list");
            // When bucket_list is absent, bucketPool is left as an empty list rather than null.
            if (jArray != null)
            {
                for (int i = 0; i < jArray.Count; i++)
                {
                    bucketPool.Add((long)jArray[i]);
                }
            }

            gameType = Int(result, "game_type", -1);
            ballAHit = Int(result, "collision_a",0);
            ballBHit = Int(result, "collision_b",0);
            ballCHit = Int(result, "collision_c",0);
            ballAMaxHit = Int(result, "max_collision_a",0);
            ballBMaxHit = Int(result, "max_collision_b",0);
            ballCMaxHit = Int(result, "max_collision_c",0);
            JArray rewardAJson = (JArray)result.GetValue("reward_a");
            // Each pass overwrites rewardA, so only the last element of reward_a survives; an
            // empty or missing array leaves rewardA null.
            if (rewardAJson != null)
            {
                for (int i = 0; i < rewardAJson.Count; i++)
                {
                    JObject o = (JObject)rewardAJson[i];
                    int count = Int(o, "count");
                    int itemId;
                    if (String(o, "name").Equals("user:chip"))
                    {
                        itemId = 101;
                    }
                    else if (String(o, "name").Equals("user:diamond"))
                    {
                        itemId = 102;
                    }
                    else
                    {
                        // Splits on ':1' and parses the piece after the first match: 'item:1234'
                        // gives ['item', '234'] and so 234. A name without ':1' has no index 1 and
                        // throws, and non-numeric text makes int.Parse throw.
                        itemId = int.Parse(String(o, "name").Split(new string[] {":1"}, StringSplitOptions.None)[1]);
                    }

                    rewardA = new MsgCommonItem(itemId, count);
                }
            }
            JArray rewardBJson = (JArray)result.GetValue("reward_b");
            // Same mapping as reward_a; again only the final array element is kept in rewardB.
            if (rewardBJson != null)
            {
                for (int i = 0; i < rewardBJson.Count; i++)
                {
                    JObject o = (JObject)rewardBJson[i];
                    int count = Int(o, "count");
                    int itemId = 0;
                    if (String(o, "name").Equals("user:chip"))
                    {
                        itemId = 101;
                    }
                    else if (String(o, "name").Equals("user:diamond"))
                    {
                        itemId = 102;
                    }
                    else
                    {
                        itemId = int.Parse(String(o, "name").Split(new string[] {":1"}, StringSplitOptions.None)[1]);
                    }

                    rewardB = new MsgCommonItem(itemId, count);
                }
            }
            // reward_c is read as a plain number here, whereas MsgBallinkoProReward reads reward_c
            // as an object.
            rewardC = Int(result, "reward_c");
            remain_buy_count = Int(result, "remain_buy_count");
            JObject exchange = (JObject)result.GetValue("buy_exchange");
            if (exchange != null)
            {
                price = Int(exchange, "count", 0);
                product_id = String(exchange, "product_id");
            }
        }
    }
}
