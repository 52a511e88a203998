/*
 * Parses store configuration tabs into typed lists, choosing the list by each tab's subStore
 * value. A matching tab's items feed one list: medal items, chip exchanges, diamond exchanges or
 * conch entries. Tabs of any other kind add nothing. All lists are created with the message, so a
 * category absent from tabs stays as an empty list.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Fish
{
    public class MsgStoreConfigFishUpdate : MsgBase
    {
        public MsgStoreConfigFishUpdate(JObject obj)
        {
            JObject result = Get<JObject>(obj, "result");
            // tabs must be present. Entries within each list follow tab order and then item order.
            JArray tabs = Get<JArray>(result, "tabs");
            for (int i = 0; i < tabs.Count; ++i)
            {
                JObject item = (JObject)tabs[i];
                // subStore is read again for each else-if test, with an empty default, so a tab
                // without the key matches no branch. For example, a tab with subStore "conch_chip"
                // goes to chipShopLists.
                if (String(item, "subStore", "") == "is_new_medal")//勋章数据
                {
                    JArray items = Get<JArray>(item, "items");
                    for (int j = 0; j < items.Count; ++j)
                    {
                        JObject temp = (JObject)items[j];
                        MedalShopItem mssi = new MedalShopItem();
                        mssi.id = String(temp, "id", "");
                        mssi.innerId = Int(temp, "innerId", 0);
                        mssi.displayName = String(temp, "displayName", "");
                        mssi.pic = String(temp, "pic", "");
                        // Only the first element of the nested items array supplies count and
                        // itemId. That array must therefore hold at least one object, and any
                        // further elements are ignored.
                        JObject its = (JObject)((JArray)temp.GetValue("items"))[0];
                        mssi.count = Int(its, "count", 0);
                        mssi.itemId = String(its, "itemId", "");
                        medalShopList.Add(mssi);
                    }
                }
                else if (String(item, "subStore", "") == "conch_chip")//贝壳换筹码
                {
                    // The tab-level ratio is read once and copied into every StoreChip from this
                    // tab, so a ratio of 0.1 appears on each of its entries.
                    float addition = Float(item, "privilege_add_ratio", 0);
                    JArray items = Get<JArray>(item, "items");
                    for (int j = 0; j < items.Count; ++j)
                    {
                        JObject temp = (JObject)items[j];
                        StoreChip sc = new StoreChip();
                        sc.id = String(temp, "id", "");
                        sc.innerId = Int(temp, "innerId", 0);
                        sc.buyTimes = Int(temp, "buyTimes", 0);
                        sc.pt = String(temp, "pt", "");
                        sc.prstTimes = Int(temp, "prstTimes", 0);
                        sc.addition = addition;
                        chipShopLists.Add(sc);
                    }
                }
                else if (String(item, "subStore", "") == "conch_diamond")//贝壳兑换钻石
                {
                    JArray items = Get<JArray>(item, "items");
                    for (int j = 0; j < items.Count; ++j)
                    {
                        JObject temp = (JObject)items[j];
                        StoreDiamond sc = new StoreDiamond();
                        sc.id = String(temp, "id", "");
                        sc.innerId = Int(temp, "innerId", 0);
                        sc.buyTimes = Int(temp, "buyTimes", 0);
                        sc.pt = String(temp, "pt", "");
                        sc.prstTimes = Int(temp, "prstTimes", 0);
                        diamondShopLists.Add(sc);
                    }
                }
                else if (String(item, "subStore", "") == "conch")
                {
                    JArray items = Get<JArray>(item, "items");
                    for (int j = 0; j < items.Count; ++j)
                    {
                        JObject temp = (JObject)items[j];
                        // Conch entries keep only id and innerId.
                        StoreConch sc = new StoreConch();
                        sc.id = String(temp, "id", "");
                        sc.innerId = Int(temp, "innerId", 0);
                        couchShopLists.Add(sc);
                    }
                }
                else if (String(item, "subStore", "") == "gift")
                {
                    JArray items = Get<JArray>(item, "items");
                    for (int j = 0; j < items.Count; ++j)
                    {
                        JObject temp = (JObject)items[j];
                    }
                }
            }
        }

        /// <summary>
        /// Holds one medal-shop entry. Its count and itemId come from the entry's first nested
        /// item, and the other fields come from the entry itself.
        /// </summary>
        public class MedalShopItem
        {
            public string id;//索引
            public int innerId;
            public string displayName;//显示名称
            public int count;//数量
            public string itemId;//道具id
            public string pic;//道具名称
        }

        /// <summary>
        /// Besides its own fields, each entry carries the tab's privilege_add_ratio in addition.
        /// </summary>
        public class StoreChip//贝壳兑换筹码
        {
            public string id;
            public int innerId;
            public int buyTimes;
            public int prstTimes;
            public string pt;
            public float addition;
        }

        /// <summary>
        /// Has the same fields as StoreChip, without the ratio.
        /// </summary>
        public class StoreDiamond//贝壳兑换钻石
        {
            public string id;
            public int innerId;
            public int buyTimes;
            public int prstTimes;
            public string pt;
        }

        public class StoreConch//贝壳
        {
            public string id;
            public int innerId;
        }

        public class Gift//礼品
        {
        }

        /// <summary>
        /// Filled from tabs whose subStore is is_new_medal.
        /// </summary>
        public List<MedalShopItem> medalShopList = new List<MedalShopItem>();
        /// <summary>
        /// Filled from conch_chip tabs.
        /// </summary>
        public List<StoreChip> chipShopLists = new List<StoreChip>();
        /// <summary>
        /// Filled from conch_diamond tabs.
        /// </summary>
        public List<StoreDiamond> diamondShopLists = new List<StoreDiamond>();
        /// <summary>
        /// Filled from conch tabs.
        /// </summary>
        public List<StoreConch> couchShopLists = new List<StoreConch>();
        public List<Gift> giftList = new List<Gift>();
    }
}
