/*
 * Parses the friend-info feed. Header fields and declineApply come from "result". The "new" and
 * "old" arrays under "result.info" become lists of Info records, each with its own gift list. A
 * key is added to info only when its array has at least one element, so consumers must check for
 * the key first. Both arrays must still be present, because their Count is read unconditionally.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Fish
{
    public class MsgFriendsReadInfo : MsgBase
    {
        public string action;
        public int gameId;
        public int userId;
        public int code;
        public bool declineApply;

        /// <summary>
        /// After construction this holds "new", "old", both or neither, depending on which arrays
        /// were non-empty.
        /// </summary>
        public Dictionary<string, List<Info>>
            info = new Dictionary<string, List<Info>>();

        public MsgFriendsReadInfo(JObject obj)
        {
            JObject result = (JObject) obj["result"];
            action = String(result, "action", "");
            gameId = Int(result, "gameId", 0);
            userId = Int(result, "userId", 0);
            code = Int(result, "code", 0);
            declineApply = Bool(result, "declineApply", false);
            JObject cinfo = (JObject) result["info"];
            JArray cnewInfo = (JArray) cinfo["new"];
            JArray coldInfo = (JArray) cinfo["old"];
            List<Info> newList = new List<Info>();
            List<Info> oldList = new List<Info>();
            // Skipping empty arrays makes an absent key mean "no entries". For example, new = []
            // and old = [x] yields only the "old" key.
            if (cnewInfo.Count > 0)
            {
                for (int i = 0; i < cnewInfo.Count; i++)
                {
                    Info item = new Info();
                    JObject newRecord = (JObject) cnewInfo[i];
                    item.name = String(newRecord, "name", "");
                    item.icon = String(newRecord, "icon", "");
                    item.infoId = String(newRecord, "infoId", "");
                    item.exp = Int(newRecord, "exp", 0);
                    item.vip_level = Int(newRecord, "vip_level", 0);
                    // The key "is_membei" is read verbatim and is not the "is_member" key used by
                    // the friend list, so the two spellings must stay matched with the server.
                    item.is_membei = Int(newRecord, "is_membei", 0);
                    item.isOnline = Int(newRecord, "isOnline", 0);
                    item.userId = Int(newRecord, "userId", 0);
                    item.ts = Int(newRecord, "ts", 0);
                    // Falls back to 1, not 0, when the key is missing, unlike every other field
                    // here.
                    item.isGiftsGot = Int(newRecord, "isGiftsGot", 1);
                    // gifts is optional per record; when it is absent the record keeps its empty
                    // list rather than null.
                    if (newRecord["gifts"] != null)
                    {
                        JArray cfifts = (JArray) newRecord["gifts"];
                        for (int j = 0; j < cfifts.Count; j++)
                        {
                            Info.Gifts gift = new Info.Gifts();
                            JObject giftObj = (JObject) cfifts[j];
                            gift.name = String(giftObj, "name", "");
                            gift.count = Int(giftObj, "count", 0);
                            item.gifts.Add(gift);
                        }
                    }

                    newList.Add(item);
                }

                info.Add("new", newList);
            }

            // Mirrors the "new" branch field by field, so a change to one branch must be copied to
            // the other.
            if (coldInfo.Count > 0)
            {
                for (int i = 0; i < coldInfo.Count; i++)
                {
                    Info item = new Info();
                    JObject newRecord = (JObject) coldInfo[i];
                    item.name = String(newRecord, "name", "");
                    item.icon = String(newRecord, "icon", "");
                    item.infoId = String(newRecord, "infoId", "");
                    item.exp = Int(newRecord, "exp", 0);
                    item.vip_level = Int(newRecord, "vip_level", 0);
                    item.is_membei = Int(newRecord, "is_membei", 0);
                    item.isOnline = Int(newRecord, "isOnline", 0);
                    item.userId = Int(newRecord, "userId", 0);
                    item.ts = Int(newRecord, "ts", 0);
                    item.isGiftsGot = Int(newRecord, "isGiftsGot", 1);
                    if (newRecord["gifts"] != null)
                    {
                        JArray cfifts = (JArray) newRecord["gifts"];
                        for (int j = 0; j < cfifts.Count; j++)
                        {
                            Info.Gifts gift = new Info.Gifts();
                            JObject giftObj = (JObject) cfifts[j];
                            gift.name = String(giftObj, "name", "");
                            gift.count = Int(giftObj, "count", 0);
                            item.gifts.Add(gift);
                        }
                    }

                    oldList.Add(item);
                }

                info.Add("old", oldList);
            }
        }

        /// <summary>
        /// gifts is initialised inline, so it is never null even when no gifts are parsed.
        /// </summary>
        public class Info
        {
            public string name;
            public string icon;
            public int exp;
            public int vip_level;
            public int is_membei;
            public int isOnline;
            public int userId;
            public int ts;
            public string infoId;
            public int isGiftsGot;
            public List<Gifts> gifts = new List<Gifts>();

            public class Gifts
            {
                public int count;
                public string name;
            }
        }
    }
}
