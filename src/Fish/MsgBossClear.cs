/*
 * Wraps messages about boss and tide events, plus killed fish, in MsgBase subclasses that are each
 * built from a parsed JObject. Every constructor here ignores its argument except the one in
 * MsgKilledFishes, which reads gameId and a list of fish ids from the "result" object.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Fish
{
    public class MsgBossClear : MsgBase
    {
        public MsgBossClear(JObject obj)
        {

        }
    }

    public class MsgBossStart : MsgBase
    {
        public MsgBossStart(JObject obj)
        {

        }
    }


    public class MsgKilledFishes : MsgBase
    {
        public int gameId;
        public List<int> fishes = new List<int>();
        public MsgKilledFishes(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            gameId = Int(result, "gameId", 0);
            // The fishes key is optional. When it is absent, the list stays empty rather than
            // null.
            if (result["fishes"] != null)
            {
                JArray fishesArray = (JArray)result.GetValue("fishes");
                for (int i = 0; i < fishesArray.Count; i++)
                {
                    fishes.Add((int)fishesArray[i]);
                }
            }

        }
    }


    public class MsgTideWarning : MsgBase
    {
        public MsgTideWarning(JObject obj)
        {

        }
    }

    public class MsgTideClear : MsgBase
    {
        public MsgTideClear(JObject obj)
        {

        }
    }

    public class MsgTideStart : MsgBase
    {
        public MsgTideStart(JObject obj)
        {

        }
    }

}
