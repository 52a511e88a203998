/*
 * Loads the store product table keyed by the product id string and returns a product by id, or
 * null. Each product holds a display name, a product type and a price.
 */
using System.Collections.Generic;

namespace Fish
{
    public partial class Config
    {
        /// <summary>
        /// For an instance built outside the loader, the defaults give an empty id and name and
        /// product type 1. Loaded rows overwrite all four fields.
        /// </summary>
        public class ProductConf
        {
            public string id = "";
            public string displayName = "";
            
            // 1：金币 2：钻石
            public int prodType = 1;
            public int price;
        }

        private Dictionary<string, ProductConf> products = new Dictionary<string, ProductConf>();

        private void LoadProducts()
        {
        	var raw = LoadRawTable("ct_store");
            foreach (KeyValuePair<string, Dictionary<string, string>> pair in raw)
            {
                // The key stays a string, so ids are matched exactly as written in the table,
                // including case.
                var id = pair.Key;
                Dictionary<string, string> value = pair.Value;

                ProductConf conf = new ProductConf{
                    id = id,
                    displayName = value["displayName"],
                    prodType = int.Parse(value["prodType"]),
                    price = int.Parse(value["price"]),
                };

                products.Add(id, conf);
            }
        }

        public static ProductConf GetProduct(string productId)
        {
            if (inst.products.ContainsKey(productId))
            {
                return inst.products[productId];
            }
            
            return null;
        }
    }
}
