/*
 * Reads a certification-reward reply from "result". It always reads code and action. Only when
 * code is 0 does it turn each "rwd" entry's name into a numeric item id and collect a MsgGiftItem
 * with its count.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    public class MsgCertificationReward : MsgBase
    {
        public int code;
        public List<MsgGiftItem> giftItems;
        public string entertype;
        public string action;

        public MsgCertificationReward(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");

            code = Int(result, "code", 0);
            action = String(result, "action", "");

            // On a non-zero code, giftItems is left null, so callers must check it before use.
            if (code != 0) return;

            JArray rwd = (JArray)result.GetValue("rwd");
            // A missing or empty "rwd" array also leaves giftItems null rather than an empty list.
            if (rwd != null && rwd.Count > 0)
            {
                giftItems = new List<MsgGiftItem>();

                for (int i = 0; i < rwd.Count; i++)
                {
                    MsgGiftItem tempItem;
                    JObject item = (JObject)rwd[i];
                    int count = Int(item, "count", 0);
                    // Three asset names map to fixed ids: chip to 101, diamond to 102, coupon to
                    // 103.
                    if (String(item, "name", "").Equals("user:chip"))
                    {
                        tempItem = new MsgGiftItem(101, count);
                    }
                    else if (String(item, "name", "").Equals("user:diamond"))
                    {
                        tempItem = new MsgGiftItem(102, count);
                    }
                    else if (String(item, "name", "").Equals("user:coupon"))
                    {
                        tempItem = new MsgGiftItem(103, count);
                    }
                    else
                    {
                        // Any other name is split on ":1" and the second piece is parsed. For
                        // example, "item:13106" splits into "item" and "3106", giving 3106. A name
                        // without ":1" makes index [1] throw IndexOutOfRangeException.
                        tempItem = new MsgGiftItem(int.Parse(String(item, "name", "").Split(new string[] { ":1" }, System.StringSplitOptions.None)[1]), count);
                    }
                    giftItems.Add(tempItem);

                }
            }
        }
    }
}
