/*
 * Turns a hunting-attack reply into flat fields. Ids and code come from "result", and the attack
 * outcome comes from its nested "res" object. Each entry of "res.rewards" becomes an item whose
 * numeric id is looked up from its name.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    public class MsgCorsairHuntingAttack : MsgBase
    {
        public int gameId;
        public int userId;
        public int leftBlood;
        public int attackType;
        public int hitValue;
        public bool isDouble;
        public int code;
        /// <summary>
        /// Filled in server order, and stays empty when the reply has no "rewards" array.
        /// </summary>
        public List<MsgCommonItem> items = new List<MsgCommonItem>();
        public MsgCorsairHuntingAttack(JObject obj)
        {
            JObject result = (JObject) obj["result"];
            gameId = Int(result, "gameId", 0);
            userId = Int(result, "userId", 0);
            code = Int(result, "code", 0);
            JObject excute = (JObject) result["res"];
            leftBlood = Int(excute, "leftBlood", 0);
            attackType = Int(excute, "attackType", 0);
            hitValue = Int(excute, "hitValue", 0);
            isDouble = Bool(excute, "isDouble", false);
            JArray rewards = (JArray) excute["rewards"];
            if (rewards != null)
            {
                for (int i = 0; i < rewards.Count; i++)
                {
                    JObject temp = (JObject) rewards[i];
                    // Only the numeric id from Config.GetItemId is stored; the raw reward name is
                    // not kept on the item.
                    int itemId = Config.GetItemId(String(temp, "name", ""));
                    int count = Int(temp, "count", 0);
                    MsgCommonItem itembox = new MsgCommonItem();
                    itembox.itemId = itemId;
                    itembox.itemCount = count;
                    items.Add(itembox);
                }
            }
        }
    }
}
