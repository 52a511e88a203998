/*
 * Reads only the fish id from "result", defaulting to 0 when the key is missing.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    public class MsgGameBigNianEnd : MsgBase
    {
        public int fishId;

        public MsgGameBigNianEnd(JObject obj)
        {
            JObject result = (JObject) obj["result"];
            fishId = Int(result, "fishId", 0);
        }
    }
}
