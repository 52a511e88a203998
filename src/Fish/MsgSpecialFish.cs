/*
 * Parses a special-fish notice: the seat, the fish type string, the fish id, the ids of the struck
 * fish and the chip gain.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    public class MsgSpecialFish : MsgBase
    {
        public MsgSpecialFish(JObject obj) 
        {
            JObject result = Get<JObject>(obj, "result");
            seatId = Int(result, "seatId", 0);
            fType = String(result, "fType", "");
            fId = Int(result, "fId", 0);

            struck = new List<int>();
            // struck must be present, and its elements are cast to int in array order.
            JArray ary = Get<JArray>(result, "struck");
            for (int i = 0; i < ary.Count; ++i)
            {
                int id = (int)ary[i];
                struck.Add(id);
            }

            // Only chip is taken from the gain object.
            JObject gain = Get<JObject>(result, "gain");
            chip = Int(gain, "chip", 0);
        }
        
        public int seatId;
        public string fType;
        public int fId;
        public List<int> struck;
        public int chip;
    }
}
