/*
 * Builds the gift-store package list from a server reply: each entry of result.gift_list becomes a
 * Package whose fields are read through the MsgBase helpers Int and String. Item entries are
 * filtered and given display icons while they are parsed, so each Package holds data ready to show
 * rather than raw server ids. Entries keep the order of gift_list, and items keep their server
 * order minus the skipped ones.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish 
{
    public class MsgGiftStore : MsgBase
    {
        /// <summary>
        /// One display item: icon is a sprite key, count is text produced by Utils.AbbrWan, and
        /// special is true only when the server's special value equals 1.
        /// </summary>
        public class Item
        {
            public string icon;
            public string count;
            public bool special;
        }
        /// <summary>
        /// One store offer as the view consumes it; title holds a remaining-purchase number rather
        /// than text.
        /// </summary>
        public class Package
        {
            public string prodId;
            public int title;
            public string icon;
            public string desc;
            public int addition;
            public string tips;
            public int tipsType;
            public List<Item> items;
            public string value;
            public int countdown;
            public int price;
            public string buyType;
            public string limit_type;
            public bool soldOut;
        }
        public List<Package> packages;

        public MsgGiftStore(JObject jobj)
        {
            JObject result = (JObject)jobj.GetValue("result");
            JArray jarr = (JArray)result.GetValue("gift_list");
            packages = new List<Package>();
            for (int i = 0; i < jarr.Count; i++)
            {
                JObject jobjPackage = (JObject)jarr[i];
                Package package = new Package();
                package.prodId = String(jobjPackage, "productId");

                // title below is all_count minus bought_count, so an offer with all_count 5 and
                // bought_count 2 gets title 3.
                int bought_count = Int(jobjPackage, "bought_count");
                int all_count = Int(jobjPackage, "all_count");
                package.title = all_count - bought_count;

                package.icon = String(jobjPackage, "pic");
                package.desc = String(jobjPackage, "desc");
                package.addition = Int(jobjPackage, "addition_chip");
                package.limit_type = String(jobjPackage, "limit_type");
                // tips is a nested object whose key and type fill tips and tipsType.
                JObject jobjTips = (JObject)jobjPackage.GetValue("tips");
                package.tips = String(jobjTips, "key");
                package.tipsType = Int(jobjTips, "type");
                package.price = Int(jobjPackage, "price");
                // Tracks whether this package already has its single crystal entry; it is reset
                // for each package.
                bool flag_got_crystal = false;
                package.items = new List<Item>();
                JArray jarrItems = (JArray)jobjPackage.GetValue("items");
                for (int j = 0, cnt = jarrItems.Count; j < cnt; j++)
                {
                    JObject jobjItem = (JObject)jarrItems[j];
                    Item item = new Item();
                    string itemId = String(jobjItem, "itemId");
                    // For paid packages (price above 0) chip items are dropped from the list; free
                    // packages keep them.
                    if(package.price > 0 && itemId == "user:chip")
                    {
                        continue;
                    }
                    // The four crystal ids collapse into one entry with the crystal icon: the
                    // first one met is kept with its own count, and any later one in the same
                    // package is skipped.
                    if(itemId == "item:13111" || itemId == "item:13112" || itemId == "item:13113"
                       || itemId == "item:13114")
                    {
                        if(flag_got_crystal == true)
                        {
                            continue;
                        }
                        flag_got_crystal = true;
                        item.icon = "icon_crystal";
                    }
                    else if(itemId.Equals("item:13104"))
                    {
                        // item:13104 gets a fixed icon; every other id asks Config.GetItemIcon for
                        // its sprite.
                        item.icon = "icon_fury_none";
                    }
                    else
                    {
                        item.icon = Config.GetItemIcon(itemId); 
                    }

                    int count = Int(jobjItem, "count");
                    // The numeric count is turned into display text by Utils.AbbrWan.
                    item.count = Utils.AbbrWan(count);
                    item.special = Int(jobjItem, "special") == 1;
                    package.items.Add(item);
                }
                package.value = String(jobjPackage, "label_value");
                package.countdown = Int(jobjPackage, "countdown");
                package.buyType = String(jobjPackage, "buy_type");
                package.soldOut = Int(jobjPackage, "soldOut") == 1;
                packages.Add(package);
            }
        }
    }
}
