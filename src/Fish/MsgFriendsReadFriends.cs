/*
 * Parses the friend list. Limits and counters come from "result", and each element of
 * "result.friends" becomes a Friends record in array order. The nested Friends type is also filled
 * by MsgFriendsReadApplicants, which skips isPraised and hasNewMsg.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Fish
{
    public class MsgFriendsReadFriends : MsgBase
    {
        public string action;
        public int gameId;
        public int userId;
        public int code;
        public int maxCount;
        public int maxPraiseCount;
        public int praiseLeftCount;
        /// <summary>
        /// Kept as an int with a 0 default, unlike the bool reading of the same key in the
        /// applicant and info replies.
        /// </summary>
        public int declineApply;
        public List<Friends> friends = new List<Friends>();

        public MsgFriendsReadFriends(JObject obj)
        {
            JObject result = (JObject) obj["result"];
            action = String(result, "action", "");
            gameId = Int(result, "gameId", 0);
            userId = Int(result, "userId", 0);
            code = Int(result, "code", 0);
            maxCount = Int(result, "maxCount", 0);
            maxPraiseCount = Int(result, "maxPraiseCount", 0);
            praiseLeftCount = Int(result, "praiseLeftCount", 0);
            declineApply = Int(result, "declineApply", 0);
            // Required array: a missing "friends" makes Count throw, while an empty array leaves
            // the list empty.
            JArray cfriends = (JArray) result["friends"];
            for (int i = 0; i < cfriends.Count; i++)
            {
                Friends item = new Friends();
                JObject fri = (JObject) cfriends[i];
                item.name = String(fri, "name", "");
                item.icon = String(fri, "icon", "");
                item.exp = Int(fri, "exp", 0);
                item.vip_level = Int(fri, "vip_level", 0);
                item.is_member = Int(fri, "is_member", 0);
                item.isOnline = Int(fri, "isOnline", 0);
                item.userId = Int(fri, "userId", 0);
                item.isPraised = Int(fri, "isPraised", 0);
                item.hasNewMsg = Int(fri, "hasNewMsg", 0);
                item.applyMsg = String(fri, "applyMsg", "");
                friends.Add(item);
            }
        }

        /// <summary>
        /// Fields mirror the JSON keys one to one, snake_case names included, and a missing key
        /// yields 0 or "".
        /// </summary>
        public class Friends
        {
            public string name;
            public string icon;
            public int exp;
            public int vip_level;
            public int is_member;
            public int isOnline;
            public int userId;
            public int isPraised;
            public int hasNewMsg;
            public string applyMsg;
        }
    }
}
