using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// Reads a contract reply: scalar fields from result, plus an optional record array turned into
    /// RecordObj entries in server order. record stays null when the reply has no record key, so
    /// callers have to check it before use.
    /// </summary>
    public class MsgHappyAleatoryContract : MsgBase
    {
        public string action;
        public string subAction;
        public int mine_bonus;
        public int userId;
        public int code;
        public int actState;
        public int cathectic;
        public int allCathectic;
        public int curRound;
        public List<RecordObj> record;

        public MsgHappyAleatoryContract(JObject obj)
        {
            JObject result = (JObject)obj["result"];
            action = String(result, "action");
            subAction = String(result, "subAction");
            userId = Int(result, "userId");
            mine_bonus = Int(result, "mine_bonus");
            code = Int(result, "code");
            actState = Int(result, "actState");
            cathectic = Int(result, "cathectic");
            allCathectic = Int(result, "allCathectic");
            curRound = Int(result, "curRound");

            // The JObject indexer returns null for an absent key, so a missing record leaves the
            // list unallocated.
            if (result["record"] != null)
            {
                JArray jarrRecord = (JArray)result.GetValue("record");
                record = new List<RecordObj>();
                for (int i = 0; i < jarrRecord.Count; i++)
                {
                    JObject jObjItem = (JObject)jarrRecord[i];
                    RecordObj recordObj = new RecordObj();
                    recordObj.curRound = Int(jObjItem, "curRound");
                    recordObj.userWinName = String(jObjItem, "userWinName");
                    recordObj.winerJoinTimes = Int(jObjItem, "winerJoinTimes");
                    recordObj.state = Int(jObjItem, "state");

                    record.Add(recordObj);
                }
            }
        }

        /// <summary>
        /// One round entry from record: round number, userWinName, winerJoinTimes and state as
        /// sent.
        /// </summary>
        public class RecordObj
        {
            public int curRound;
            public string userWinName;
            public int winerJoinTimes;
            public int state;
        }
    }
}
