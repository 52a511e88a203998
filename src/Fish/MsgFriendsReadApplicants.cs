/*
 * Parses the friend-applicant list. Header fields and declineApply come from "result". The "new"
 * and "old" arrays under "result.applicants" become two lists of MsgFriendsReadFriends.Friends,
 * stored under those same keys. Both keys are always added, even for empty arrays. isPraised and
 * hasNewMsg are not read here, so they stay 0.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Fish
{
    public class MsgFriendsReadApplicants : MsgBase
    {
        public string action;
        public int gameId;
        public int userId;
        public int code;
        public bool declineApply;
        /// <summary>
        /// Holds exactly the keys "new" and "old" after construction, each list in server order.
        /// </summary>
        public Dictionary<string, List<MsgFriendsReadFriends.Friends>> applicants = new Dictionary<string, List<MsgFriendsReadFriends.Friends>>();

        public MsgFriendsReadApplicants(JObject obj)
        {
            JObject result = (JObject) obj["result"];
            action = String(result, "action", "");
            gameId = Int(result, "gameId", 0);
            userId = Int(result, "userId", 0);
            code = Int(result, "code", 0);
            // Read as a bool here, while MsgFriendsReadFriends reads the same key as an int.
            declineApply = Bool(result, "declineApply", false);
            JObject applicantsList = (JObject) result["applicants"];
            // Both arrays must exist, since a missing "new" or "old" makes the loop below throw on
            // Count.
            JArray cnewApplicants = (JArray) applicantsList["new"];
            JArray coldApplicants = (JArray) applicantsList["old"];
            List<MsgFriendsReadFriends.Friends> newList = new List<MsgFriendsReadFriends.Friends>();
            List<MsgFriendsReadFriends.Friends> oldList = new List<MsgFriendsReadFriends.Friends>();
            // The two loops differ only in their source array and target list, so a field added to
            // one must be added to the other.
            for (int i = 0; i < cnewApplicants.Count; i++)
            {
                MsgFriendsReadFriends.Friends item = new MsgFriendsReadFriends.Friends();
                JObject fri = (JObject) cnewApplicants[i];
                item.name = String(fri, "name", "");
                item.icon = String(fri, "icon", "");
                item.exp = Int(fri, "exp", 0);
                item.vip_level = Int(fri, "vip_level", 0);
                item.is_member = Int(fri, "is_member", 0);
                item.isOnline = Int(fri, "isOnline", 0);
                item.userId = Int(fri, "userId", 0);
                item.applyMsg = String(fri, "applyMsg", "");
                newList.Add(item);
            }
            applicants.Add("new", newList);
            for (int i = 0; i < coldApplicants.Count; i++)
            {
                MsgFriendsReadFriends.Friends item = new MsgFriendsReadFriends.Friends();
                JObject fri = (JObject) coldApplicants[i];
                item.name = String(fri, "name", "");
                item.icon = String(fri, "icon", "");
                item.exp = Int(fri, "exp", 0);
                item.vip_level = Int(fri, "vip_level", 0);
                item.is_member = Int(fri, "is_member", 0);
                item.isOnline = Int(fri, "isOnline", 0);
                item.userId = Int(fri, "userId", 0);
                item.applyMsg = String(fri, "applyMsg", "");
                oldList.Add(item);
            }
            applicants.Add("old", oldList);
        }
    }
}
