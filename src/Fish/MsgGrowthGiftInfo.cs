/*
 * Parses growth gift packages: result.packages is an object whose values are packages (its keys
 * are not used), each holding levels that in turn hold item lists. While parsing, it computes
 * finished, which starts true and turns false as soon as any package is not bought or any level
 * has a stat other than 2. MsgGrowthGiftInfoBuy reads only the result code of a purchase reply.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class MsgGrowthGiftInfo : MsgBase
    {
        public class Level
        {
            public int levelId;
            public int multiple;
            public int stat;
            public List<MsgGiftItem> items = new List<MsgGiftItem>();
        }
        public class Package
        {
            public int packageId;
            public string packageName;
            public int price;
            public int value;
            public bool bought;
            public List<Level> levels = new List<Level>();
        }

        public List<Package> packages = new List<Package>();
        /// <summary>
        /// Stays true only if every package is bought and every level has stat 2; with no packages
        /// at all it stays true.
        /// </summary>
        public bool finished = true;

        public MsgGrowthGiftInfo(JObject jobj)
        {
            JObject jobjResult = (JObject)jobj.GetValue("result");
            JObject jpackages = (JObject)jobjResult.GetValue("packages");
            foreach(var kv in jpackages)
            {
                JObject jpackage = (JObject)kv.Value;
                Package package = new Package();
                package.packageId = Int(jpackage, "packageId");
                package.packageName = Config.Str(String(jpackage, "packageName"));
                package.price = Int(jpackage, "price");
                package.value = Int(jpackage, "value");
                package.bought = Bool(jpackage, "bought");
                if(!package.bought)
                {
                    finished = false;
                }
                JArray jlevels = (JArray)jpackage.GetValue("levels");
                for(int i=0; i<jlevels.Count; ++i)
                {
                    JObject jlevel = (JObject)jlevels[i];
                    Level level = new Level();
                    level.levelId = Int(jlevel, "levelId");
                    level.multiple = Int(jlevel, "multiple");
                    level.stat = Int(jlevel, "stat");
                    if(level.stat != 2)
                    {
                        finished = false;
                    }
                    JArray jitems = (JArray)jlevel.GetValue("items");
                    for(int j=0; j<jitems.Count; ++j)
                    {
                        JObject jitem = (JObject)jitems[j];
                        int itemId = Int(jitem, "itemId");
                        int count = Int(jitem, "count");
                        // Ids above 10000 are lowered by 10000, so 13104 becomes 3104, while 10000
                        // and below are kept.
                        if(itemId > 10000)
                        {
                            itemId -= 10000;
                        }
                        MsgGiftItem item = new MsgGiftItem(itemId, count);
                        level.items.Add(item);
                    }
                    package.levels.Add(level);
                }
                packages.Add(package);
            }
        }
    }

    /// <summary>
    /// Purchase reply: only result.code is read.
    /// </summary>
    public class MsgGrowthGiftInfoBuy : MsgBase
    {
        public int code;
        public MsgGrowthGiftInfoBuy(JObject jobj)
        {
            JObject jobjResult = (JObject)jobj.GetValue("result");
            code = Int(jobjResult, "code");
        }
    }
}
