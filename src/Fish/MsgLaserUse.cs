/*
 * Parses the laser skill's messages: the use reply, the shot position, each hit and the end. Every
 * constructor reads its fields from the message's result object. MsgLaserUse keeps the message key
 * only on a nonzero reason, and MsgLaserHit turns the optional gain object into a list of item
 * entries.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    public class MsgLaserUse : MsgBase
    {
        public MsgLaserUse(JObject obj)
        {
            JObject result = Get<JObject>(obj, "result");
            reason = Int(result, "reason", 0);
            seatId = Int(result, "seatId", 0);
            skillId = Int(result, "skillId", 0);

            // With reason zero, str stays null.
            if (reason != 0)
            {
                str = String(result, "msg_key", "");
            }
        }

        public int reason;
        public int seatId;
        public int skillId;
        public string str;
    }

    public class MsgLaserShot : MsgBase
    {
        public MsgLaserShot(JObject obj)
        {
            JObject result = Get<JObject>(obj, "result");
            seatId = Int(result, "seatId", 0);
            // loc must hold at least two numbers: element 0 becomes x and element 1 becomes y.
            JArray loc = Get<JArray>(result, "loc");
            x = (float)loc[0];
            y = (float)loc[1];
        }

        public int seatId;
        public float x;
        public float y;
    }

    public class MsgLaserHit : MsgBase
    {
        public MsgLaserHit(JObject obj) 
        {
            JObject result = Get<JObject>(obj, "result");
            isCatched = Bool(result, "isCatched", false);
            seatId = Int(result, "seatId", 0);
            fId = Int(result, "fId", 0);

            // items is always created, so it is empty rather than null when gain is missing.
            items = new List<MsgCommonItem>();
            if (result["gain"] != null)
            {
                JObject gain = Get<JObject>(result, "gain");
                // Each key is checked on its own and appended in a fixed order: chip as id 1, dmd
                // as 2 and card as 3. For example, gain {"chip":50,"card":1} gives the entries (1,
                // 50) and (3, 1).
                if (gain["chip"] != null)
                {
                    MsgCommonItem item = new MsgCommonItem();
                    item.itemId = 1;
                    item.itemCount = Int(gain, "chip", 0);
                    items.Add(item);
                }
                if (gain["dmd"] != null)
                {
                    MsgCommonItem item = new MsgCommonItem();
                    item.itemId = 2;
                    item.itemCount = Int(gain, "dmd", 0);
                    items.Add(item);
                }
                if (gain["card"] != null)
                {
                    MsgCommonItem item = new MsgCommonItem();
                    item.itemId = 3;
                    item.itemCount = Int(gain, "card", 0);
                    items.Add(item);
                }
            }
        }

        public bool isCatched;
        public int seatId;
        public int fId;
        public List<MsgCommonItem> items;
        public int gain;
    }

    public class MsgLaserEnd : MsgBase
    {
        public MsgLaserEnd(JObject obj) 
        {
            JObject result = Get<JObject>(obj, "result");
            seatId = Int(result, "seatId", 0);
            win = Int(result, "win", 0);
        }

        public int seatId;
        public int win;
    }
}
