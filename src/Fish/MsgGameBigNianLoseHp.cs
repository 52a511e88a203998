/*
 * Reads the fish id, the catching user id and the amount lost from "result", each defaulting to 0
 * when its key is missing.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    public class MsgGameBigNianLoseHp : MsgBase
    {
        public int fishId;
        public List<MsgCommonItem> rewards;
        public int catchUserId;
        public int lose;

        public MsgGameBigNianLoseHp(JObject obj)
        {
            JObject result = (JObject) obj["result"];
            fishId = Int(result, "fishId", 0);
            catchUserId = Int(result, "catchUserId", 0);
            lose = Int(result, "lose", 0);
        }
    }
}
