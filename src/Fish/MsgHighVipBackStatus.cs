/*
 * Reads a status reply whose res holds uidType, leftSeconds, dayIndex and a days object keyed "1"
 * to "7". Each day becomes a DayInfo stored under its int key.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class MsgHighVipBackStatus : MsgBase
    {
        public class DayInfo
        {
            public string day;
            public int value;
            public int target;
            public int state;
        }
        public int gameId;
        public int userId;
        public int code;
        public int uidType;
        public int leftSeconds;
        public int dayIndex;
        public Dictionary<int, DayInfo> days;
        public MsgHighVipBackStatus(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            gameId = Int(result, "gameId");
            userId = Int(result, "userId");
            code = Int(result, "code");
            // A non-zero code returns early: res is not read and days stays null.
            if(code != 0)
            {
                return;
            }
            JObject jobjRes = (JObject)result.GetValue("res");
            uidType = Int(jobjRes, "uidType");
            leftSeconds = Int(jobjRes, "leftSeconds");
            dayIndex = Int(jobjRes, "dayIndex");
            days = new Dictionary<int, DayInfo>();
            JObject jobjDays = (JObject)jobjRes.GetValue("days");
            // Exactly seven days are read, keyed 1 to 7; each key's object is read without a null
            // check, so all seven are expected in the reply.
            for(int i=1; i<=7; ++i)
            {
                JObject jobjDay = (JObject)jobjDays.GetValue(i.ToString());
                DayInfo dayInfo = new DayInfo();
                dayInfo.day = String(jobjDay, "day");
                dayInfo.value = Int(jobjDay, "value");
                dayInfo.target = Int(jobjDay, "target");
                dayInfo.state = Int(jobjDay, "state");
                days.Add(i, dayInfo);
            }

        }
    }
} 
