/*
 * Loads the pocket shop table into records keyed by position id and returns a record by id, or
 * null. Each record holds an item id, a count and a work_integral value.
 */
using System.Collections.Generic;

namespace Fish
{
    partial class Config
    {
        public class MoneyTree
        {
            public int position_id;
            public int item_id;
            public int number;          
            public int work_integral;
        }

        private Dictionary<int, MoneyTree> moneyTree = new Dictionary<int, MoneyTree>();

        private void LoadMoneyTree()
        {
        	var raw = LoadRawTable("ct_pocket_shop");
            foreach (KeyValuePair<string, Dictionary<string, string>> pair in raw)
            {
                // Every column here is an integer, so any blank cell in a row throws
                // FormatException and stops the rest of Init.
                int position_id = int.Parse(pair.Key);
                Dictionary<string, string> value = pair.Value;

                MoneyTree item = new MoneyTree();
                item.position_id = position_id;
                item.item_id = int.Parse(value["item_id"]);
                item.number = int.Parse(value["number"]);                    
                item.work_integral = int.Parse(value["work_integral"]);
                moneyTree.Add(position_id, item);
            }
        }

        /// <summary>
        /// Returns the shared record, or null for an id missing from the table.
        /// </summary>
        public static MoneyTree GetMoneyTree(int id)
        {
            if (inst.moneyTree.ContainsKey(id))
            {
                return inst.moneyTree[id];
            }
            
            return null;
        }
    }
}
