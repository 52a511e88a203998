/*
 * Parses a roar notice into the seat, the game id and the list of caught fish ids.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Fish
{
    public class MsgLoonglFishRoar : MsgBase
    {
        public MsgLoonglFishRoar(JObject obj)
        {
            JObject result = Get<JObject>(obj, "result");
            seatId = Int(result, "seatId", 0);
            gameId = Int(result, "gameId", 0);
            catched = new List<int>();
            // The catched array must be present, and each element is cast straight to int in array
            // order.
            JArray ids = Get<JArray>(result, "catched");
            for (int i = 0; i < ids.Count; ++i)
            {
                int id = (int)ids[i];
                catched.Add(id);
            }
        }

        public int seatId;
        public int gameId;
        public List<int> catched;
    }
}
