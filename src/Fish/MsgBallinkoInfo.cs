/*
 * Reads a ball game status reply into plain fields: remaining balls, total chips, the game type, a
 * per-bucket amount list and optional purchase details.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// 周周乐游戏信息
    /// </summary>
    public class MsgBallinkoInfo : MsgBase
    {
        public int ballNum;//球数量
        public long chipNum;//金币数量
        public List<long> bucketPool;
        public int gameId;
        public int userId;

        public bool is_buy_exchange;
        public int gameType;

        public int price;
        public string product_id;

        public MsgBallinkoInfo(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");

            gameId = Int(result, "gameId");
            ballNum = Int(result, "remain_count");
            // chipNum is a long but is filled through Int, so it only carries values in int range.
            chipNum = Int(result, "total_chip_count");

            is_buy_exchange = Bool(result, "is_buy_exchange");
            gameType = Int(result, "game_type", -1);

            // bucket_list is required; without it jArray is null and the Count access throws.
            JArray jArray = (JArray)result.GetValue("bucket_list");
            bucketPool = new List<long>();
            for (int i = 0; i < jArray.Count; i++)
            {
                bucketPool.Add((long)jArray[i]);
            }

            JObject exchange = (JObject)result.GetValue("buy_exchange");
            // buy_exchange is optional; when it is absent price stays 0 and product_id stays null.
            if (exchange != null)
            {
                price = Int(exchange, "count", 0);
                product_id = String(exchange, "product_id");
            }
        }
    }
}
