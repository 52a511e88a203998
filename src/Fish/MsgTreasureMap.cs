/*
 * Holds treasure map data: black market goods and map exchange entries built from JSON arrays
 * handed in, a treasure rank list with the player's own rank, and a market refresh result code.
 * BlackMarketInfo and TreasureMapInfo take their scalar settings as parameters and only parse the
 * token, which must be a JArray of objects. MsgTreasureRankInfo checks result, tabs, my_rank_info
 * and rank_info for null. When one is missing, it leaves the matching field null or the list
 * empty.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Fish
{


    //黑市商店的数据
    public class BlackMarketData
    {
        public string black_market_goods_id;  //黑市商品的id
        public int black_market_goods_state;
        public int black_market_goods_cost;

        /// <summary>
        /// A plain copy of the three values: id is a string, while state and cost are ints.
        /// </summary>
        public BlackMarketData(string id, int state, int cost)
        {
            this.black_market_goods_id = id;
            this.black_market_goods_state = state;
            this.black_market_goods_cost = cost;
        }
    }

    //地图兑换的数据
    public class TreasureMapData
    {
        public string treasure_map_id;        //地图id
        public int treasure_map_count;     //地图余量 -1 表示不限量
        public int treasure_map_dig_1;     //挖1次需要的寻宝值
        public int treasure_map_dig_10;     //挖10次需要的寻宝值
        public int treasure_map_dig_base;     //地图兑换寻宝值(兑换时，玩家兑换成功则增加x寻宝值 服务端生成)

        /// <summary>
        /// Stores the values as given, so a count of -1 passes through unchanged.
        /// </summary>
        public TreasureMapData(string id, int count, int dig1,int dig10, int dig_base)
        {
            this.treasure_map_id = id;
            this.treasure_map_count = count;
            this.treasure_map_dig_1 = dig1;
            this.treasure_map_dig_10 = dig10;
            this.treasure_map_dig_base = dig_base;
        }
    }
    
    /// <summary>
    /// Unlike the other messages, this constructor gets no message object. Interval and cost come
    /// from the caller, and token must be a JArray whose elements are objects.
    /// </summary>
    public class BlackMarketInfo : MsgBase
    {
        public int black_market_refresh_interval; 
        public int black_market_refresh_cost; 
        public List<BlackMarketData> black_market_list = new List<BlackMarketData>();

        public BlackMarketInfo(int interval,int cost, JToken token) : base()
        {
            black_market_refresh_interval = interval;
            black_market_refresh_cost = cost;
            // A token that is not an array makes this cast throw InvalidCastException, and a null
            // token fails at arr.Count.
            JArray arr = (JArray)token;
            for (int i = 0; i < arr.Count; i++)
            {
                JObject jObject = (JObject)arr[i];
                string id = String(jObject, "black_market_goods_id", "");
                int state = Int(jObject, "black_market_goods_state", 0);
                int cost1 = Int(jObject, "black_market_goods_cost", 0);
                // Entries are appended in array order, with 0 or an empty string as the default
                // for each key.
                black_market_list.Add(new BlackMarketData(id, state, cost1));
            }
        }
    }


    /// <summary>
    /// Same shape as BlackMarketInfo: check comes from the caller, and token is parsed into
    /// TreasureMapData entries in array order.
    /// </summary>
    public class TreasureMapInfo : MsgBase
    {
        public int treasure_map_check_in;
        public List<TreasureMapData> treasure_map_list = new List<TreasureMapData>();

        public TreasureMapInfo(int check, JToken token) : base()
        {
            treasure_map_check_in = check;
            JArray arr = (JArray)token;
            for (int i = 0; i < arr.Count; i++)
            {
                JObject jObject = (JObject)arr[i];
                string id = String(jObject, "treasure_map_id", "");
                int count = Int(jObject, "treasure_map_count", 0);
                int dig1 = Int(jObject, "treasure_map_dig_1", 0);
                int dig10 = Int(jObject, "treasure_map_dig_10", 0);
                int dig_base = Int(jObject, "treasure_map_dig_base", 0);
                treasure_map_list.Add(new TreasureMapData(id, count, dig1, dig10, dig_base));
            }
        }
    }


    public class MsgTreasureRankInfo : MsgBase
    {
        /// <summary>
        /// One ranking row. The constructor takes four ints, then four strings, in field order.
        /// </summary>
        public class rank_info_item
        {
            public int rank;  // 奖励类型
            public int vip_level;  // VIP等级
            public int rank_score;  // 积分
            public int reward_count;

            public string user_name;   // 用户名
            public string head_url;  //  头像
            public string reward_name;  //  商品名
            public string reward_text_name;  //  描述词

            /// <summary>
            /// The arguments map by position: num1 to num4 go to rank, vip_level, rank_score and
            /// reward_count, and str1 to str4 go to user_name, head_url, reward_name and
            /// reward_text_name.
            /// </summary>
            public rank_info_item(int num1, int num2, int num3, int num4, string str1, string str2, string str3, string str4)
            {
                this.rank = num1;  // 奖励类型
                this.vip_level = num2;  // VIP等级
                this.rank_score = num3;  // 积分
                this.reward_count = num4;

                this.user_name = str1;   // 用户名
                this.head_url = str2;  //  头像
                this.reward_name = str3;  // 商品名
                this.reward_text_name = str4;  // 描述词
            }
        }
        /// <summary>
        /// Null when result, tabs or my_rank_info is missing.
        /// </summary>
        public rank_info_item my_rank_info;
        public List<rank_info_item> rank_info = new List<rank_info_item>();
        public MsgTreasureRankInfo(JObject msgObj)
        {
            JObject result = (JObject)msgObj.GetValue("result");
            if (result != null)
            {
                JObject tabs = (JObject)result.GetValue("tabs");
                if (tabs != null)
                {
                    JObject my_info = (JObject)tabs.GetValue("my_rank_info");
                    if (my_info != null)
                    {
                        // The reward count, name and textName come from the nested rank_reward
                        // object; the other values come from my_rank_info itself.
                        JObject my_info_rank_reward = (JObject)my_info.GetValue("rank_reward");
                        this.my_rank_info = new rank_info_item(Int(my_info, "rank",0), Int(my_info, "vip_level", 0), Int(my_info, "rank_score", 0), 
                            Int(my_info_rank_reward, "count", 0), String(my_info, "user_name", ""), 
                            String(my_info, "head_url", ""), String(my_info_rank_reward, "name", ""), 
                            String(my_info_rank_reward, "textName", ""));
                    }

                    JArray vipconfig_array = (JArray)tabs.GetValue("rank_info");
                    if (vipconfig_array != null)
                    {
                        // foreach casts every element to JObject, so an entry that is not an
                        // object throws InvalidCastException.
                        foreach (JObject peopleItemObj in vipconfig_array)
                        {
                            // Same split as for my_rank_info: reward fields come from rank_reward,
                            // player fields from the row itself.
                            JObject rank_reward = (JObject)peopleItemObj.GetValue("rank_reward");
                            this.rank_info.Add(new rank_info_item(Int(peopleItemObj, "rank", 0), Int(peopleItemObj, "vip_level", 0), Int(peopleItemObj, "rank_score", 0),
                            Int(rank_reward, "count", 0), String(peopleItemObj, "user_name", ""), String(peopleItemObj, "head_url", ""),
                            String(rank_reward, "name", ""), String(rank_reward, "textName", "")));
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Reads only the code from a market refresh response, defaulting to 0.
    /// </summary>
    public class MsgTreasureRefreshMarket : MsgBase
    {
        public int code;

        public MsgTreasureRefreshMarket(JObject msgObj)
        {
            JObject result = (JObject)msgObj.GetValue("result");
            this.code = Int(result, "code", 0);
        }
    }
}
