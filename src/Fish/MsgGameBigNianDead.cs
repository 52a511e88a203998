/*
 * Reads the fish id and seat id from "result". fishId has an explicit 0 default, while seatId uses
 * the two-argument Int overload.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    public class MsgGameBigNianDead : MsgBase
    {
        public int fishId;
        public int seatId;

        public MsgGameBigNianDead(JObject obj)
        {
            JObject result = (JObject) obj["result"];
            fishId = Int(result, "fishId", 0);
            seatId = Int(result, "seatId");
        }
    }
}
