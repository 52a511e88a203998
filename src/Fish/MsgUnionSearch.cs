/*
 * Reads one union search result: its sig text and a '#'-separated base string, later copied into a
 * UnionInfo by that type's second constructor.
 */
using System;
using Fish;
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class UnionInfoSearch : MsgBase
    {
        public string signature;
        public int unionId;
        public string unionName;
        public string chairManName;
        public string memNum;
        public UnionInfoSearch(JObject infoJObj)
        {
            signature = String(infoJObj, "sig");
            var baseStr = String(infoJObj, "base");
            string[] baseInfoSplit = baseStr.Split('#');
            // With fewer than six parts the id, name, chairman and member count keep their
            // defaults of 0 and null; otherwise 12#Reef#Lead#7#30#3 gives id 12 and memNum 30/50.
            if (baseInfoSplit.Length >= 6)
            {
                unionId = int.Parse(baseInfoSplit[0]);
                unionName = baseInfoSplit[1];
                chairManName = baseInfoSplit[2];
                memNum = baseInfoSplit[4] + "/50";
            }
        }
    }

    public class MsgUnionSearch : MsgBase
    {
        public UnionInfoSearch info;

        public MsgUnionSearch(JObject msgObj)
        {
            var result = (JObject)msgObj.GetValue("result");
            var unionInfo = (JObject)result.GetValue("unionInfo");
            info = new UnionInfoSearch(unionInfo);
        }
    }
}
