/*
 * Loads the item table into Item records keyed by item id and offers lookups by id. It also
 * provides two translators from inventory-style names to item icons and ids. These translators map
 * the fixed names "user:chip", "user:diamond", "user:medal" and "user:coupon" to set results.
 * Otherwise they strip an "item:1" prefix or subtract 10000 from a plain number, so "item:10023"
 * and "10023" both resolve to item 23.
 */
using System.Collections.Generic;

namespace Fish
{
    partial class Config
    {
        public class Item
        {
            public int itemId;
            public int skillId;
            public int value;
            public int maxNumber;
            public int price;

            public string icon;
            public string bigIcon;
            public string itemName;
            public string itemDesc;

            public string[] actions;      //动作 使用动作

            public int trade_limit;       //赠送限制

            //add 道具效果
            public int serve_id;
            public int light_effect;
            public int light_effect2;   //道具是否发光
        }

        private Dictionary<int, Item> items = new Dictionary<int, Item>();

        private void LoadItem()
        {
            var raw = LoadRawTable("ct_item");

            foreach (KeyValuePair<string, Dictionary<string, string>> pair in raw)
            {
                int itemId = int.Parse(pair.Key);
                Dictionary<string, string> value = pair.Value;

                Item item = new Item
                {
                    itemId = itemId,
                    skillId = int.Parse(value["skill_id"]),
                    value = int.Parse(value["value"]),
                    maxNumber = int.Parse(value["max_number"]),
                    price = int.Parse(value["price"]),

                    icon = value["icon"],
                    bigIcon = value["big_icon"],
                    itemName = value["item_name"],
                    itemDesc = value["item_description"],
                    actions = value["actions"] == "" ? new string[] { } : value["actions"].Split(','),
                    //add 赠送限制
                    trade_limit = int.Parse(value["trade_limit"]),
                    //add 道具效果
                    serve_id = int.Parse(value["serve_id"]),
                    //add 是否发光
                    light_effect = int.Parse(value["light_effect"]),
                    //add 背包用光效
                    light_effect2 = int.Parse(value["light_effect2"])
                };

                items.Add(itemId, item);
            }
        }

        public static Item GetItem(int itemId)
        {
            if (inst.items.ContainsKey(itemId))
            {
                return inst.items[itemId];
            }

            return null;
        }

        public static string GetItemIcon(int itemId)
        {
            if (inst.items.ContainsKey(itemId))
            {
                return inst.items[itemId].icon;
            }

            return null;
        }

        // inventoryitem的形式转成道具 icon
        public static string GetItemIcon(string name)
        {
            // Null and empty names both give an empty string, the same result as an unmatched
            // name.
            if (string.IsNullOrEmpty(name))
            {
                return "";
            }

            if (name == "user:chip")
            {
                return "icon_gold";
            }
            if (name == "user:diamond")
            {
                return "icon_diamond";
            }

            if (name == "user:medal" || name == "user:coupon")
            {
                return "icon_medal";
            }

            // "item:1" is six characters long, so Substring(6) parses whatever follows it;
            // "item:10023" gives 23. A tail that is not a number, including an empty one from
            // "item:1" alone, makes int.Parse throw rather than return "".
            if (name.StartsWith("item:1"))
            {
                int itemId = int.Parse(name.Substring(6, name.Length - 6));
                if (inst.items.ContainsKey(itemId))
                {
                    return inst.items[itemId].icon;
                }
            }
            else
            {
                int itemId;
                if (int.TryParse(name, out itemId))
                {
                    // Plain numeric names are offset by 10000, so "10023" maps to item 23. Any
                    // other text falls through to the empty result.
                    itemId = itemId - 10000;
                    if (inst.items.ContainsKey(itemId))
                    {
                        return inst.items[itemId].icon;
                    }
                }
            }

            return "";
        }

        // inventoryitem的形式转成道具 icon
        public static int GetItemId(string name)
        {
            // A null name is not checked here. The equality tests pass, but name.StartsWith then
            // throws NullReferenceException.
            if (name == "user:chip")
            {
                return 101;
            }
            if (name == "user:diamond")
            {
                return 102;
            }

            if (name == "user:medal" || name == "user:coupon")
            {
                return 103;
            }

            if (name.StartsWith("item:1"))
            {
                // Strips the prefix the same way GetItemIcon does, but returns the id whether or
                // not the item table has it.
                return int.Parse(name.Substring(6, name.Length - 6));
            }

            if(name == "gangzhu")
            {
                return 3588;
            }

            int itemId;
            if (int.TryParse(name, out itemId))
            {
                // Numeric names are offset by 10000 with no range check, so "10023" gives 23 and
                // "500" gives -9500.
                itemId = itemId - 10000;
                return itemId;
            }

            // 0 is the result for any name that none of the rules above recognise.
            return 0;
        }

        /// <summary>
        /// Returns 0 for an unknown item, the same as for an item whose serve_id cell is 0.
        /// </summary>
        public static int GetServeId(int itemId)
        {
            if (inst.items.ContainsKey(itemId))
            {
                return inst.items[itemId].serve_id;
            }

            return 0;
        }
    }
}
