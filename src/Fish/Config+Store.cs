/*
 * Loads shop goods keyed by goods id, each with a shop type, an icon, a price, a goods type and a
 * count. It offers a lookup by id, plus GetInnerId, which scans for goods of shop type 4 whose
 * count covers a given coupon count.
 */
using System.Collections.Generic;

namespace Fish
{
    partial class Config
    {
        public class ConfigShop
        {
            public int     goods_id;
            public int     shop_type;          
            public string  goods_icon; 
            public int     price;     
            public int     goods_type;        
            public int     number;        
        }


        private Dictionary<int, ConfigShop> storeConfigs = new Dictionary<int, ConfigShop>();

        private void LoadStoreConfig()
        {	
        	var raw = LoadRawTable("ct_shop");

            foreach (KeyValuePair<string, Dictionary<string, string>> pair in raw)
            {
                int goods_id = int.Parse(pair.Key);
                Dictionary<string, string> value = pair.Value;

                ConfigShop config = new ConfigShop();
                config.goods_id = goods_id;
                config.shop_type = int.Parse(value["shop_type"]);
                config.goods_icon = value["goods_icon"];
                config.price = int.Parse(value["price"]);
                config.goods_type = int.Parse(value["goods_type"]);                
                config.number = int.Parse(value["number"]);
                storeConfigs.Add(goods_id, config);
            }

        }

		//获取配置表
        public static ConfigShop GetStoreConfig(int goodsId)
        {  
            // Returns null for a goods id with no row.
            if (inst.storeConfigs.ContainsKey(goodsId))
            {
                return inst.storeConfigs[goodsId];
            }
            
            return null;
        }

        //兑换内购商品
        public static int GetInnerId(int coupon)
        {  
            // Returns the first entry, in dictionary enumeration order, that has shop_type 4 and a
            // number of at least coupon; this is not necessarily the smallest such number. With
            // entries of 10 and 50 and a coupon of 20, the id of the 50 entry is returned. 0 means
            // no entry matched.
            foreach (var value in inst.storeConfigs)
            {
                ConfigShop item = value.Value;
                if(item.shop_type ==4 && item.number >=coupon)
                {
                    return value.Key;
                }
            }    
            return 0;
        }
    }
}
