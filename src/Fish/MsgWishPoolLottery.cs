/*
 * Parses a wish pool lottery reply into the indexes of the drawn rewards and a list of gift items
 * built from the rewards array.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Fish
{
    public class MsgWishPoolLottery : MsgBase
    {
        public int code = 0;
        public int userId = 0;
        public int gameId = 0;
        public List<int> lotteryIndexs;
        public List<MsgGiftItem> giftItems = new List<MsgGiftItem>();
        public MsgWishPoolLottery(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            userId = Int(result, "userId");
            gameId = Int(result, "gameId");
            code = Int(result, "code");
            // lotteryIndexs is created on every call, so an empty reward_index_list gives an empty
            // list rather than null.
            JArray array = (JArray)result.GetValue("reward_index_list");
            lotteryIndexs = new List<int>();
            for (int i = 0; i < array.Count; i++)
            {
                lotteryIndexs.Add((int)array[i]);
            }

            JArray itemArray = (JArray)result.GetValue("rewards");
            for (int i = 0; i < itemArray.Count; i++)
            {
                MsgGiftItem gift;
                JObject item = (JObject)itemArray[i];
                string name = String(item, "name", "");
                // card_book entries are built with the count as the first argument and 1 as the
                // second, the reverse of the other branches.
                if (name.Equals("card_book"))
                {
                    gift = new MsgGiftItem(Int(item, "count", 0), 1);
                }
                else if (name.Equals("user:diamond"))
                {
                    // user:diamond and user:chip map to the fixed ids 102 and 101, with the count
                    // as the amount.
                    gift = new MsgGiftItem(102, Int(item, "count", 0));
                }
                else if (name.Equals("user:chip"))
                {
                    gift = new MsgGiftItem(101, Int(item, "count", 0));
                }
                else
                {
                    // Any other name takes its id from the four characters at index 6, parsed as
                    // an int; int.Parse throws if those characters are not digits.
                    gift = new MsgGiftItem(int.Parse(name.Substring(6, 4)), Int(item, "count", 0));
                }
                giftItems.Add(gift);
            }
        }

    }
}
