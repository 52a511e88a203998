/*
 * Parses the weapon privilege reply. The three lists of privilege names are read on every call:
 * unlocked, not unlocked and looped display. When product_info is present, each product item
 * becomes an Item with id, count, icon, title and description. The discount text, countdown, price
 * and product id are read after the items.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Fish
{
    public class MsgWeaponPrivilege : MsgBase
    {
        public List<string> privilegeUnlocked = new List<string>();
        public List<string> privilegelocked = new List<string>();
        public List<string> privilegeLoop = new List<string>();
        public List<Item> items = new List<Item>();
        public string value;
        public int countdown;
        public int price;
        public string prodId;

        public class Item
        {
            public int itemId;
            public int itemCount;
            public string itemIcon;
            public string itemTitle;
            public string itemDesc;
        }
        public MsgWeaponPrivilege(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            JArray privilegeUnlocked = (JArray)result.GetValue("privilege_unlocked");
            for (int i = 0; i < privilegeUnlocked.Count; i++)
            {
                this.privilegeUnlocked.Add((string)privilegeUnlocked[i]);
            }
            JArray privilegelocked = (JArray)result.GetValue("privilege_not_unlocked");
            for (int i = 0; i < privilegelocked.Count; i++)
            {
                this.privilegelocked.Add((string)privilegelocked[i]);
            }
            JArray privilegeLoop = (JArray)result.GetValue("privilege_loop_show");
            for (int i = 0; i < privilegeLoop.Count; i++)
            {
                this.privilegeLoop.Add((string)privilegeLoop[i]);
            }
            // Without product_info the constructor returns here. This leaves items empty, value
            // and prodId null, and countdown and price at 0.
            if (result["product_info"] == null) //no avalible
            {
                return;
            }
            JObject productInfo = (JObject)result.GetValue("product_info");
            JArray products = (JArray)productInfo.GetValue("product_items");
            for (int i = 0; i < products.Count; i++)
            {
                Item item = new Item();
                JObject product = (JObject)products[i];
                // The raw item string is kept because it selects the icon and the item config.
                // Config.GetItemId turns the same string into the numeric id.
                string itemStr = String(product, "itemId", "");
                item.itemId = Config.GetItemId(String(product, "itemId", ""));
                item.itemCount = Int(product, "count", 0);

                // Chip and diamond use fixed icon names; every other item takes its icon from
                // Config.GetItemIcon.
                if (itemStr == "user:chip")
                {
                    item.itemIcon = "icon_gold6";
                }
                else if (itemStr == "user:diamond")
                {
                    item.itemIcon = "icon_diamond6";
                }
                else
                {
                    item.itemIcon = Config.GetItemIcon(itemStr);
                }
                // The title and description are localized from the name and description keys in
                // the item config.
                Config.Item itemCfg = Utils.GetItem(itemStr);
                item.itemTitle = Config.Str(itemCfg.itemName);
                item.itemDesc = Config.Str(itemCfg.itemDesc);
                this.items.Add(item);
            }
            // These product fields fall back to an empty string or 0 when their key is missing.
            this.value = String(productInfo, "discount_display", "");
            this.countdown = Int(productInfo, "countdown_sec", 0);
            this.price = Int(productInfo, "exchange_count", 0);
            this.prodId = String(productInfo, "product_id", "");
        }
    }
}
