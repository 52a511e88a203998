/*
 * Reads a chat reply: code, remaining chat count and, when code is 0, the allMsg strings turned
 * into UnionMsg items sorted by time.
 */
using System;
using System.Collections.Generic;
using Fish;
using Newtonsoft.Json.Linq;


namespace Fish
{
    public class MsgUnionChat : MsgBase
    {
        public int code;
        public int chatCountLeft;
        public List<UnionMsg> unionMsgs;

        public MsgUnionChat(JObject msgObj)
        {
            var result = (JObject)msgObj.GetValue("result");
            code = Int(result, "code");
            chatCountLeft = Int(result, "chatCountLeft");
            unionMsgs = new List<UnionMsg>();
            // For any nonzero code unionMsgs stays empty; for code 0 the allMsg array must be
            // present.
            if (code == 0)
            {
                var msgs = (JArray)result.GetValue("allMsg");
                if (msgs.Count > 0)
                {
                    foreach (JToken msgUnit in msgs)
                    {
                        var msgStr = (string)msgUnit;
                        var m = new UnionMsg(msgStr);
                        unionMsgs.Add(m);
                    }
                    // Sorts ascending by timeStamp, oldest first; List.Sort is not stable, so
                    // messages with equal stamps may swap places.
                    unionMsgs.Sort((x, y) => x.timeStamp.CompareTo(y.timeStamp));
                }
            }
        }
    }
}
