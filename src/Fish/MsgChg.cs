/*
 * Reads a change of a user's assets from "result". The optional "ud" and "gd" objects become Ud
 * and Gd instances, left null when absent. Keys in "itm" that start with "item:" fill a dictionary
 * from item id to value. The parameterless constructor builds an empty instance: ud and gd null,
 * itm empty, numbers 0.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class MsgChg : MsgBase
    {
        public int gameId;
        public long userId;
        
        public MsgChg.Ud ud;//用户身上财富
        public MsgChg.Gd gd;//游戏数据
        public Dictionary<int, int> itm = new Dictionary<int, int>();
        public int fish_catch;
        
        public MsgChg(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            this.gameId = Int(result, "gameId");
            this.userId = Long(result, "userId");
            // fish_catch and the ud and gd fields below pass -1 as the third argument of the read.
            this.fish_catch = Int(result, "fish_catch", -1);

            // Testing the indexer for null first keeps ud null when the reply omits it, so
            // consumers must null-check ud.
            if (result["ud"] != null)
            {
                JObject ud = (JObject)result.GetValue("ud");
                this.ud = new MsgChg.Ud();
                this.ud.chip = Long(ud, "chip", -1);
                this.ud.diamond = Long(ud, "diamond", -1);
                this.ud.coupon = Int(ud, "coupon", -1);
                this.ud.charm = Int(ud, "charm", -1);
                this.ud.conch = Int(ud, "conch", -1);
            }
            if (result["gd"] != null)
            {
                JObject gd = (JObject)result.GetValue("gd");
                this.gd = new MsgChg.Gd();
                this.gd.exp = Int(gd, "exp", -1);
                this.gd.level = Int(gd, "level", -1);
            }
            if (result["itm"] != null)
            {
                JObject itm = (JObject)result.GetValue("itm");

                foreach (var i in itm)
                {
                    string key = i.Key;

                    //只表示背包物品变化
                    if (key.StartsWith("item:", System.StringComparison.Ordinal))
                    {
                        // A key such as "item:13106" splits on ":1" into "item" and "3106", giving
                        // itemId 3106.
                        int itemId = int.Parse(key.Split(new string[] { ":1" }, System.StringSplitOptions.None)[1]);
                        // The explicit JToken-to-int cast throws if the value cannot convert to an
                        // integer.
                        var value = (int)(i.Value);
                        this.itm.Add(itemId, value);
                    }
                }
            }
        }

        public MsgChg()
        {
        }

        public class Ud
        {
            public long chip;
            public long diamond;
            public int coupon;
            public int charm;
            public int conch;           
        }
        public class Gd
        {
            public int exp;
            public int level;
        }
    }
}
