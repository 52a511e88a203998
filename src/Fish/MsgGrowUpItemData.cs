/*
 * Turns one growth-cannon reward entry (weapon id, item string, count and state) into display
 * fields. The constructor first looks up the weapon, then keeps the item string for special cases
 * ("13104", "crystal", "user:diamond") and derives a numeric id minus 10000 for Config item
 * lookups. Each helper chooses between those two keys. valid tells whether the item fields were
 * filled.
 */
using Fish;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    public class MsgGrowUpItemData
    {
        public int weaponId;
        public int state;
        public bool valid;
        public string multiple;
        public string itemName;
        public string itemDesc;
        public string itemIcon;
        public string itemCount;
        public Vector2 scale;

        public MsgGrowUpItemData(string str_wpId, string str_item, int int_count, int int_state)
        {
            // int.Parse throws on a weapon id that is not numeric.
            weaponId = int.Parse(str_wpId);
			
            Config.Weapon weapon = Config.GetWeapon(weaponId);
            // Unknown weapon: the id is logged and the constructor returns with valid false and
            // every text field null.
            if(weapon == null){
                Debug.LogWarning(weaponId);
                return;
            }
            multiple = string.Format(Config.Str("string_Xbeipao"), weapon.multiple.ToString());
            state = int_state;
            // Empty item: the slot keeps the weapon multiple and state, but valid is false and the
            // item fields stay null.
            if (string.IsNullOrEmpty(str_item)){
                valid = false;
                return;
            }
            valid = true;
            int itemId;
            // Numeric item strings lose 10000, so "13104" becomes 3104; for a non-numeric string
            // TryParse leaves itemId at 0.
            if (int.TryParse(str_item, out itemId)){

                itemId -= 10000;
            }

            itemName = GetItemName(str_item, itemId);
            itemDesc = GetItemDesc(str_item, itemId);
            itemIcon = GetItemIcon(str_item, int_count);
            itemCount = GetItemCount(itemId, int_count);
            scale = GetItemScale(str_item);
        }

        /// <summary>
        /// Special strings map to fixed text keys; any other item is looked up by the reduced id,
        /// and "" is returned when Config.GetItem finds nothing.
        /// </summary>
        string GetItemName(string name, int itemId){
            
            if(name == "13104"){
                return Config.Str("string_kuangbao"); //狂暴
            }else if(name == "crystal"){
                return Config.Str("string_yijilibao_siseshuijing"); //四色水晶
            }else if(name == "user:diamond"){
                return Config.Str("string_zuanshi"); //钻石
            }else{
                var item = Config.GetItem(itemId);
                if (item != null){
                    return Config.Str(item.itemName);
                }else{
                    return "";
                }
            }
        }

        string GetItemDesc(string name, int itemId){
            
            if(name == "crystal"){
                return Config.Str("string_yijilibao_siseshuijingmiaoshu"); //自动锁定水晶怪
            }else if(name == "user:diamond"){
                return Config.Str("string_goumaidaojuduanzaopaotai"); //仅首次购买钻石数额匹配道具可开炮台
            }
            var item = Config.GetItem(itemId);
            if (item != null){
                return Config.Str(item.itemDesc);
            }else{
                return "";
            }
        }

        /// <summary>
        /// Diamonds choose an icon by count tier: below 50, exactly 50, exactly 70, or above 70.
        /// </summary>
        string GetItemIcon(string name, int count){

            if(name == "13104"){
                return "icon_fury_none"; //狂暴图标
            }else if(name == "crystal"){
                return "icon_crystal"; //四色水晶
            }else if(name == "user:diamond"){

                if(count < 50)
                    return "icon_diamond2"; 
                else if(count == 50)
                    return "icon_diamond3"; 
                else if(count == 70)
                    return "icon_diamond4"; 
                else if(count > 70)
                    return "icon_diamond6";
            }
            return Config.GetItemIcon(name); 
        }

        /// <summary>
        /// Ids 3901 to 3910 show a duration: count / 24 with integer division, so 72 gives 3 and 30
        /// gives 1, while 999999 shows the permanent text. Any other id shows "x" plus the count,
        /// such as "x5".
        /// </summary>
        string GetItemCount(int itemId, int count){ 
            //激光
            if(itemId >= 3901 && itemId <= 3910){
                if(count != 999999){
                    return string.Format(Config.Str("string_Xtian2"), count / 24);
                }else{
                    return Config.Str("永久");
                }
            }else{
                return "x" + count;
            }

        }

        /// <summary>
        /// Diamonds are drawn at 0.7 scale, everything else at 0.5.
        /// </summary>
        Vector2 GetItemScale(string name){
            if(name == "user:diamond"){
                return new Vector2(0.7f, 0.7f);
            }else{
                return new Vector2(0.5f, 0.5f);
            }
        }

    }
}
