/*
 * Reads a code, a union id and the applicants of a union, turning each entry of applyUsersInfo
 * into a UnionMemberInfo.
 */
using System.Collections.Generic;
using Fish;
using Newtonsoft.Json.Linq;


namespace Fish
{
    public class MsgUnionApplyList : MsgBase
    {
        public int code;
        public int unionId;
        public List<UnionMemberInfo> applyList;

        public MsgUnionApplyList(JObject msgObj)
        {
            var result = (JObject)msgObj.GetValue("result");
            code = Int(result, "code");
            unionId = Int(result, "unionId");

            // The list is created before the array check, so applyList is never null and stays
            // empty when applyUsersInfo is missing.
            applyList = new List<UnionMemberInfo>();
            var infoList = (JArray)result.GetValue("applyUsersInfo");
            if (infoList != null)
            {
                foreach (JObject infoJObj in infoList)
                {
                    var m = new UnionMemberInfo(infoJObj);
                    applyList.Add(m);
                }
            }
        }
    }
}
