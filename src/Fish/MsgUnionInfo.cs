/*
 * Builds union details from a result object: a '#'-separated base info string gives name, chairman
 * and counts, membersInfo entries become UnionMemberInfo objects, and msgs entries are JSON array
 * strings parsed by UnionMsg and sorted by time. UnionMemberInfo and UnionMsg are also used by the
 * apply list and chat messages.
 */
using System;
using System.Collections.Generic;
using Fish;
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class UnionMemberInfo : MsgBase
    {
        public string name;
        public int id;
        public string icon;
        public int level;
        public int vipLevel;
        public int isOnline;
        public long unionRoomId;
        public UnionMemberInfo(JObject mem)
        {
            name = String(mem, "name");
            id = Int(mem, "userId");
            icon = String(mem, "icon");
            level = Int(mem, "level");
            vipLevel = Int(mem, "vip_level");
            isOnline = Int(mem, "isOnline");
            unionRoomId = Long(mem, "unionRoomId");

        }
    }

    public class UnionMsg : MsgBase
    {
        public int timeStamp;
        public string speakerName;
        public int speakerId;
        public string content;
        public UnionMsg(string msgRaw)
        {
            // msgRaw must be JSON array text with stamp, speaker name, speaker id and content at
            // positions 0 to 3; for [100,"a",7,"hi"] that gives timeStamp 100, speakerName a,
            // speakerId 7 and content hi.
            var msgErr = JArray.Parse(msgRaw);
            timeStamp = (int)msgErr[0];
            speakerName = (string)msgErr[1];
            speakerId = (int)msgErr[2];
            content = (string)msgErr[3];
        }
    }

    public class MsgUnionInfo : MsgBase
    {
        public int unionId;
        public string unionName;
        public string chairManName;
        public int chairManId;
        public int memNum;
        public int iconNum;
        public List<UnionMemberInfo> membersInfo;
        public List<UnionMsg> unionMsgs;
        public int chatCount;
        public string unionSig;

        public int applyStat;

        public bool hasBankPwd;
        public bool ownBank;
        public MsgUnionInfo(JObject msgObj)
        {
            var result = (JObject)msgObj.GetValue("result");
            unionId = Int(result, "unionId");
            var baseInfo = String(result, "unionBaseInfo");
            // Index 0 is skipped because unionId comes from its own key; for 12#Reef#Lead#7#30#3
            // the fields become Reef, Lead, 7, 30 and 3. Fewer than six parts throw an index
            // error, and non-numeric parts at 3 to 5 make int.Parse throw.
            string[] tmpBaseInfoSplit = baseInfo.Split('#');
            unionName = tmpBaseInfoSplit[1];
            chairManName = tmpBaseInfoSplit[2];
            chairManId = int.Parse(tmpBaseInfoSplit[3]);
            memNum = int.Parse(tmpBaseInfoSplit[4]);
            iconNum = int.Parse(tmpBaseInfoSplit[5]);
            membersInfo = new List<UnionMemberInfo>();
            var membersInfoArr = (JArray)result.GetValue("membersInfo");

            foreach (JObject infoJObj in membersInfoArr)
            {
                var m = new UnionMemberInfo(infoJObj);
                membersInfo.Add(m);
            }
            unionMsgs = new List<UnionMsg>();
            var messages = (JArray)result.GetValue("msgs");
            // The msgs array must be present; an empty one skips parsing and leaves the list
            // empty.
            if (messages.Count > 0)
            {
                foreach (JToken msgUnit in messages)
                {
                    var msgStr = (string)msgUnit;
                    var m = new UnionMsg(msgStr);
                    unionMsgs.Add(m);
                }
            }
            // Orders messages oldest first by timeStamp; sorting an empty list does nothing.
            unionMsgs.Sort((x, y) => x.timeStamp.CompareTo(y.timeStamp));
            chatCount = Int(result, "chatCount");
            unionSig = String(result, "unionSig");
            applyStat = Int(result, "applyStat");
            hasBankPwd = Bool(result, "hasBankPwd");
            ownBank = Bool(result, "ownBank");
        }
    }
}
