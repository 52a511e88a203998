/*
 * Loads the union lottery table, which has the same shape as the plain lottery table. Rows are
 * keyed by lottery id and hold six parallel prize slots of id, icon and count, plus a threshold
 * read from threshold_value. The getters pick one value by the slot name "prize1" to "prize6".
 * When the slot name or lottery id is not recognised, they fall back to 0 for ids and counts and
 * to an empty string for icons. The two lottery tables are held in separate dictionaries, so the
 * same id can mean different rows in each.
 */
using System.Collections.Generic;

namespace Fish
{
    partial class Config
    {
        /// <summary>
        /// One union lottery row. Slot N's id, icon and count fields are read from the same row and
        /// belong together.
        /// </summary>
        public class LotteryUnion
        {
            public int lotteryId;
            public int threshold;

            public int lottery_id;
            public int threshold_value;
            public int prize1;          
            public int prize2;           
            public int prize3;      
            public int prize4;        
            public int prize5;      
            public int prize6;   
            public string prize1_icon; 
            public string prize2_icon; 
            public string prize3_icon; 
            public string prize4_icon; 
            public string prize5_icon; 
            public string prize6_icon; 
            public int prize1_number;
            public int prize2_number;
            public int prize3_number;
            public int prize4_number;
            public int prize5_number;
            public int prize6_number;                   
        }

        private Dictionary<int, LotteryUnion> lotteryUnions = new Dictionary<int, LotteryUnion>();

        private void LoadLotteryUnion()
        {
        	var raw = LoadRawTable("ct_lottery_union");
            foreach (KeyValuePair<string, Dictionary<string, string>> pair in raw)
            {
                // The key column must parse as an integer. Two keys that parse to the same number
                // make Add throw ArgumentException.
                int lotteryId = int.Parse(pair.Key);
                Dictionary<string, string> value = pair.Value;

                // Every prize and count cell is parsed with int.Parse. A blank cell in any of the
                // twelve numeric prize columns aborts loading this table and every table after it
                // in Init.
                LotteryUnion item = new LotteryUnion
                {
                    lotteryId = lotteryId,
                    prize1 = int.Parse(value["prize1"]),
                    prize2 = int.Parse(value["prize2"]),
                    prize3 = int.Parse(value["prize3"]),
                    prize4 = int.Parse(value["prize4"]),
                    prize5 = int.Parse(value["prize5"]),
                    prize6 = int.Parse(value["prize6"]),

                    prize1_icon = value["prize1_icon"],
                    prize2_icon = value["prize2_icon"],
                    prize3_icon = value["prize3_icon"],
                    prize4_icon = value["prize4_icon"],
                    prize5_icon = value["prize5_icon"],
                    prize6_icon = value["prize6_icon"],

                    prize1_number = int.Parse(value["prize1_number"]),
                    prize2_number = int.Parse(value["prize2_number"]),
                    prize3_number = int.Parse(value["prize3_number"]),
                    prize4_number = int.Parse(value["prize4_number"]),
                    prize5_number = int.Parse(value["prize5_number"]),
                    prize6_number = int.Parse(value["prize6_number"]),
                    threshold = int.Parse(value["threshold_value"]),
                };

                lotteryUnions.Add(lotteryId, item);
            }
        }

        /// <summary>
        /// Returns null for an unknown id, or before Init has loaded the table, since inst starts
        /// as an empty Config.
        /// </summary>
        public static LotteryUnion GetLotteryUnion(int lotteryId)
        {
            if (inst.lotteryUnions.ContainsKey(lotteryId))
            {
                return inst.lotteryUnions[lotteryId];
            }
            
            return null;
        }

        /// <summary>
        /// Built on GetLotteryUnion, so a missing row and a zero threshold both give 0.
        /// </summary>
        public static int GetLotteryUnionThreshold(int lotteryId)
        {
           LotteryUnion item =  GetLotteryUnion(lotteryId);
           if(item != null)
           {
               return item.threshold;
           }
           return 0;
        }

        /// <summary>
        /// Switches on the exact, case-sensitive slot name. "prize6" returns prize6, and anything
        /// outside the six names returns 0 below.
        /// </summary>
        public static int GetLotteryUnionPrize(int lotteryId, string index)
        {
            LotteryUnion item = GetLotteryUnion(lotteryId);
            if (item != null)
            {
                switch (index)
                {
                    case "prize1" :
                        return item.prize1;
                    case "prize2" :
                        return item.prize2;
                    case "prize3" :
                        return item.prize3;
                    case "prize4" :
                        return item.prize4;
                    case "prize5" :
                        return item.prize5;
                    case "prize6" :
                        return item.prize6;

                }

            }

            return 0;
        }

        /// <summary>
        /// Returns the count for one slot. With prize2_number set to 3, GetLotteryUnionPrizeNum(id,
        /// "prize2") returns 3.
        /// </summary>
        public static int GetLotteryUnionPrizeNum(int lotteryId, string index)
        {
            LotteryUnion item = GetLotteryUnion(lotteryId);
            if (item != null)
            {
                switch (index)
                {
                    case "prize1" :
                        return item.prize1_number;
                    case "prize2" :
                        return item.prize2_number;
                    case "prize3" :
                        return item.prize3_number;
                    case "prize4" :
                        return item.prize4_number;
                    case "prize5" :
                        return item.prize5_number;
                    case "prize6" :
                        return item.prize6_number;

                }

            }

            return 0;
        }
        /// <summary>
        /// Returns the icon name for one slot, falling back to "" rather than null for an unknown
        /// lottery or slot name.
        /// </summary>
        public static string GetLotteryUnionPrizeIcon(int lotteryId, string index)
        {
            LotteryUnion item = GetLotteryUnion(lotteryId);
            if (item != null)
            {
                switch (index)
                {
                    case "prize1" :
                        return item.prize1_icon;
                    case "prize2" :
                        return item.prize2_icon;
                    case "prize3" :
                        return item.prize3_icon;
                    case "prize4" :
                        return item.prize4_icon;
                    case "prize5" :
                        return item.prize5_icon;
                    case "prize6" :
                        return item.prize6_icon;

                }

            }

            // Both failure cases share the empty-string fallback, so a caller cannot tell an
            // unknown slot from a missing lottery.
            return "";
        }
    }
}
