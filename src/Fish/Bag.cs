/*
 * Keeps the player's bag as a static list and a map keyed by item id that share the same
 * BagItemInfo objects. SetBagInfo rebuilds both from a full item list, starting from six fixed
 * entries and merging server stacks by kind id. ChangeData applies per-item count updates from
 * change messages. Both methods strip "give" and "sell" actions using trade status, present limits
 * and sell lists, which SetGameData stores, so its earlier call decides which actions survive.
 * Listeners learn of changes through "item_list_recive" and "bag_item_change".
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// One bag row. idArray gathers the server ids of every stack merged into it, and count is
    /// their sum.
    /// </summary>
    public class BagItemInfo
    {
        public int itemId;
        public bool active;
        public int count;
        public string icon;
        public List<int> idArray = new List<int>();
        public List<string> actions = new List<string>();
        public string special = "";
        public int expires;
        public JObject paramsObj;
    }

    public class Bag
    {
        public static Bag inst = new Bag();

        /// <summary>
        /// itemArr and itemMap must hold the same objects. Removal always goes through both
        /// RemoveMapItem and RemoveArrItem.
        /// </summary>
        public static List<BagItemInfo> itemArr = new List<BagItemInfo>();
        public static Dictionary<int,BagItemInfo> itemMap = new Dictionary<int, BagItemInfo>();
    
        private List<int> presentLimitItems = new List<int>();
        private Dictionary<string, int> sellLists = new Dictionary<string, int>();

        public static int tradeStatus = 0;
        public static int MAX_ITEM_NUM = 10000; // 游戏内允许的最大道具数     

        /// <summary>
        /// Only the first tab is read. Its items are sorted by kindId, and kind ids are config ids
        /// plus 10000, e.g. kind 13101 becomes item 3101.
        /// </summary>
        public void SetBagInfo(MsgItemList bagInfo)
        {
            SetPermanentItemData();
            MsgItemList.TabsArr tab = bagInfo.tabs[0];
            tab.items.Sort((a,b)=> { return a.kindId - b.kindId; });

            for (int i = 0; i < tab.items.Count; i++)
            {
                MsgItemList.TabsArr.ItemsArr itemData = tab.items[i];
                int itemID = itemData.kindId - 10000;
                if (itemID == 3088 || itemID == 3089 || itemID == 3529 || itemID == 3530 || itemID == 3531)
                {
                    continue;
                }

                Config.Item item = Config.GetItem(itemID);
                // Items without a config entry are dropped from the bag.
                if (item == null) continue;
                BagItemInfo info = new BagItemInfo();
                if (itemMap.ContainsKey(itemID))
                {
                    info = itemMap[itemID];
                }

                // An itemId of 0 marks a fresh object. An entry already in the map, such as the
                // six fixed ones, keeps its row and only accumulates.
                if (info.itemId <= 0)
                {
                    info.itemId = itemID;
                    info.count = 0;
                    itemMap.Add(itemID,info);
                    itemArr.Add(info);
                }
                // Stacks of the same kind merge, e.g. stacks of 5 and 3 give count 8 with two ids
                // in idArray.
                info.idArray.Add(itemData.id);
                info.count += itemData.count;
                // For special and expires, the last stack with a non-empty value wins.
                if (itemData.special != "")
                {
                    info.special = itemData.special;
                }

                if (itemData.expires != 0)
                {
                    info.expires = itemData.expires;
                }

                info.icon = item.bigIcon;
                // Actions are copied from config on every pass, so a fixed entry's preset "buy"
                // and "combo" actions are replaced when the server sends that item.
                info.actions = new List<string>(item.actions);
                if (info.actions.Contains("give"))
                {
                    // Giving is removed when trading is off, VIP level is below 2, or the item is
                    // present-limited.
                    if (tradeStatus == 0 || Me.vipLevel < 2 || IsInPresentLimitItems(itemID))
                        info.actions.Remove("give");
                }

                if (info.actions.Contains("sell"))
                {
                    // sellLists is keyed by the item id as a string, and a value of 0 disables
                    // selling. With no entry, items 3106 to 3109 lose "sell" while laserSaleStatus
                    // is false.
                    if (sellLists.ContainsKey($"{itemID}"))
                    {
                        if (sellLists[$"{itemID}"] == 0)
                        {
                            info.actions.Remove("sell");
                        }
                    }
                    else if ((!Me.laserSaleStatus) && (itemID == 3106 || itemID == 3107 || itemID == 3108 || itemID == 3109))
                    {
                        info.actions.Remove("sell");
                    }
                    
                }
                
                // Only the first action object is examined. Its "params" is kept when its "send"
                // value equals "send".
                JArray actions = itemData.actions;
                JObject actionsData = new JObject();    
                if (actions.Count > 0)
                {
                    actionsData = (JObject) actions[0];
                }


                if (actions.Count > 0 && (string)actionsData.GetValue("send") == "send")
                {
                    info.paramsObj = (JObject)actionsData.GetValue("params");
                }
            }

            EventCenter.Trigger("item_list_recive");
        }

        /// <summary>
        /// Clears both collections and seeds six entries with count 0 and preset actions, so these
        /// items appear even when the player owns none.
        /// </summary>
        private void SetPermanentItemData()
        {
            itemArr.Clear();
            itemMap.Clear();
            BagItemInfo info1 = new BagItemInfo();
            info1.itemId = 3101;
            info1.count = 0;
            info1.icon = "icon_lock";
            info1.actions.Add("buy");
            itemMap.Add(info1.itemId,info1);
            itemArr.Add(info1);
            
            BagItemInfo info2 = new BagItemInfo();
            info2.itemId = 3102;
            info2.count = 0;
            info2.icon = "icon_frozen";
            info2.actions.Add("buy");
            itemMap.Add(info2.itemId,info2);
            itemArr.Add(info2);
            
            BagItemInfo info3 = new BagItemInfo();
            info3.itemId = 3103;
            info3.count = 0;
            info3.icon = "icon_summon";
            info3.actions.Add("buy");
            itemMap.Add(info3.itemId,info3);
            itemArr.Add(info3);
            
            BagItemInfo info4 = new BagItemInfo();
            info4.itemId = 3104;
            info4.count = 0;
            info4.icon = "icon_fury_none";
            info4.actions.Add("buy");
            itemMap.Add(info4.itemId,info4);
            itemArr.Add(info4);
            
            BagItemInfo info5 = new BagItemInfo();
            info5.itemId = 3110;
            info5.count = 0;
            info5.icon = "icon_bomb";
            info5.actions.Add("combo");
            info5.actions.Add("buy");
            itemMap.Add( info5.itemId,info5);
            itemArr.Add(info5);

            BagItemInfo info6 = new BagItemInfo();
            info6.itemId = 3126;
            info6.count = 0;
            info6.icon = "icon_bomb_super";
            info6.actions.Add("buy");
            itemMap.Add(info6.itemId, info6);
            itemArr.Add(info6);
            

        }
        
        /// <summary>
        /// Only the payload with gameId 9999 is read; any other game id leaves these settings as
        /// they were.
        /// </summary>
        public void SetGameData(MsgGameData gd)
        {
            if (gd.gameId == 9999) // 特殊接口的处理-新版游戏模型
            {
                presentLimitItems.Clear();
                tradeStatus = gd.gdata.tradeStatus;
                presentLimitItems = gd.gdata.present_limit_items;
                sellLists = gd.gdata.sellLists;

            }
        }

        /// <summary>
        /// Present-limited items are stored as kind ids, e.g. item 3101 is looked up as 13101.
        /// </summary>
        private bool IsInPresentLimitItems(int itemId)
        {
            int item = 10000 + itemId;
            return presentLimitItems.IndexOf(item) >= 0;
        }

        public BagItemInfo GetItemInfoById(int itemId)
        {
            if (itemMap.ContainsKey(itemId))
            {
                return itemMap[itemId];
            }
            return null;
        }

        /// <summary>
        /// Messages for other users are ignored. Keys here are plain item ids without the 10000
        /// offset, and values overwrite the count rather than add to it.
        /// </summary>
        public void ChangeData(MsgChg msg)
        {
            if (msg.userId != Me.userId) return;
            Dictionary<int, int> item_list = msg.itm;
            if (item_list.Count > 0)
            {
                foreach (var item in item_list.Keys)
                {
                    // Ids 3901 to 3999 are wings and never enter the bag. One is dressed, sent
                    // with the 10000 offset, when no wing is dressed or its config is permanent,
                    // and wing info is requested either way.
                    if (item>=3901 && item<=3999)
                    {
                            if (Wing.inst.dressedWingId == 0 || Config.GetConfigWing(item).permanent == 1)
                                NetSender.SendDressWingMsg(item + 10000);

                        NetSender.GetWingInfo();
                        continue;
                    }
                    if (item == 3088 || item == 3529 || item == 3530 || item== 3531)
                    {
                        continue;
                    }

                    BagItemInfo info = GetItemInfoById(item);
                    if (info != null)
                    {
                        info.count = item_list[item];
                        // The six fixed items stay listed at zero; any other item at zero is
                        // removed from both collections.
                        if ((item != ItemId.LOCK && item != ItemId.FREEZE && item != ItemId.SUMMON && item != ItemId.FURY && item != ItemId.NBOMB && item != ItemId.SUPER_NBOMB)
                            && info.count == 0)
                        {
                            RemoveMapItem(item);
                            RemoveArrItem(item);
                        }
                    }
                    else
                    {
                        // Unknown items are added only when a config exists, with the same action
                        // filtering as SetBagInfo. special, expires, idArray and paramsObj are
                        // left unset.
                        info = new BagItemInfo();
                        Config.Item config = Config.GetItem(item);
                        if (config != null)
                        {
                            info.itemId = item;
                            info.count = item_list[item];
                            info.icon = config.bigIcon;
                            List<string> actions = new List<string>(config.actions);
                            info.actions = actions;
                            if (info.actions.Contains("give"))
                            {
                                if (tradeStatus == 0 || Me.vipLevel < 2 ||IsInPresentLimitItems(item))
                                    info.actions.Remove("give");
                            }

                            if (info.actions.Contains("sell"))
                            {
                                if (sellLists.ContainsKey($"{item}"))
                                {
                                    if (sellLists[$"{item}"] == 0)
                                    {
                                        info.actions.Remove("sell");

                                    }
                                }
                                else if ((!Me.laserSaleStatus) && (item == 3106 || item == 3107 || item == 3108 || item == 3109))
                                {
                                    info.actions.Remove("sell");
                                }
                            }
                            itemMap.Add(item,info);
                            itemArr.Add(info);
                        }
                    }
                }

                // The event fires only when the change carried at least one item.
                EventCenter.Trigger("bag_item_change");
            }
        }

        private void RemoveMapItem(int itemId)
        {
            if(itemMap.ContainsKey(itemId))
            {
                itemMap.Remove(itemId);
            }
        }

        private void RemoveArrItem(int itemId)
        {
            // Stops right after Remove so enumeration does not continue over the changed list, and
            // only the first match is removed.
            foreach (var itemInfo in itemArr)
            {
                if (itemInfo.itemId == itemId)
                {
                    itemArr.Remove(itemInfo);
                    break;
                }
            }
        }
    }
}
