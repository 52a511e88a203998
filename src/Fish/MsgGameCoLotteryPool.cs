/*
 * Reads the game id and action from "result", then copies each element of "result.lotteryPool"
 * into a string list in server order.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    public class MsgGameCoLotteryPool : MsgBase
    {
        public int gameId;
        public string action;
        public List<string> lotteryPool = new List<string>();

        public MsgGameCoLotteryPool(JObject obj)
        {
            JObject result = (JObject) obj["result"];
            gameId = Int(result, "gameId", 0);
            action = String(result, "action", "");
            // The array must exist. Each element is cast to string, so a JSON null element becomes
            // a null entry in the list.
            JArray pool = (JArray) result["lotteryPool"];
            for (int i = 0; i < pool.Count; i++)
            {
                string item = (string) pool[i];
                lotteryPool.Add(item);
            }
        }
    }
}
