/*
 * Parses this wish pool exchange reply into code, userId and gameId, and turns the res array into
 * a map from item id to count.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Fish
{
    public class MsgWishPoolHuanquCoin : MsgBase
    {
        public int code = 0;
        public int userId = 0;
        public int gameId = 0;
        public Dictionary<int, int> huanquRewards;
        public MsgWishPoolHuanquCoin(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            code = Int(result, "code");
            userId = Int(result, "userId");
            gameId = Int(result, "gameId");

            JArray itemArray = (JArray)result.GetValue("res");
            // huanquRewards stays null when res is empty.
            if (itemArray.Count > 0)
            {
                huanquRewards = new Dictionary<int, int>();
                for (int i = 0; i < itemArray.Count; i++)
                {
                    JObject item = (JObject)itemArray[i];
                    string name = String(item, "name", "");
                    int id = 0;
                    // user:wishing_coin maps to id 3500 and every other name maps to 3115. Two
                    // non-coin entries would therefore share a key and make Add throw.
                    if (name.Equals("user:wishing_coin"))
                    {
                        id = 3500;
                    } else
                    {
                        id = 3115;
                    }
                    int count = Int(item, "count", 0);
                    huanquRewards.Add(id, count);
                }
            }
        }
    }
}
