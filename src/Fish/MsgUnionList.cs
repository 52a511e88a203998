/*
 * Reads one page of union listings: each unionInfos entry becomes a UnionInfo parsed from a
 * '#'-separated base string, and UnionInfo can also be built from a search result.
 */
using System;
using System.Collections.Generic;
using Fish;
using Newtonsoft.Json.Linq;


namespace Fish
{
    public class UnionInfo : MsgBase
    {
        public bool isApplied;
        public string signature;
        public int unionId;
        public string unionName;
        public string chairManName;
        public string memNum;
        public UnionInfo(JObject infoJObj)
        {
            isApplied = Bool(infoJObj, "isApplied");
            signature = String(infoJObj, "unionSigContent");
            var baseStr = String(infoJObj, "base");
            // For 12#Reef#Lead#7#30 this gives unionId 12, name Reef, chairman Lead and memNum
            // 30/50; part 3 is unused, and fewer than five parts throw.
            string[] baseInfoSplit = baseStr.Split('#');
            unionId = int.Parse(baseInfoSplit[0]);
            unionName = baseInfoSplit[1];
            chairManName = baseInfoSplit[2];
            memNum = baseInfoSplit[4] + "/50";
        }

        /// <summary>
        /// Copies a search result field by field; isApplied is set to false because the search data
        /// has no such field.
        /// </summary>
        public UnionInfo(UnionInfoSearch sInfo)
        {
            isApplied = false;
            signature = sInfo.signature;
            unionId = sInfo.unionId;
            unionName = sInfo.unionName;
            chairManName = sInfo.chairManName;
            memNum = sInfo.memNum;
        }
    }

    public class MsgUnionList : MsgBase
    {
        public int pageNum;
        public List<UnionInfo> unionList;

        public MsgUnionList(JObject msgObj)
        {
            unionList = new List<UnionInfo>();
            var result = (JObject)msgObj.GetValue("result");
            pageNum = Int(result, "pageNum");
            var unionInfoArray = (JArray)result.GetValue("unionInfos");
            foreach (JObject infoJObj in unionInfoArray)
            {
                var infoUnion = new UnionInfo(infoJObj);
                unionList.Add(infoUnion);
            }
        }
    }
}
