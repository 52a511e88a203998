/*
 * Parses a chip conversion reply into three amounts read from result: the total toNum, the
 * artifact part artifactToNum and the VIP part vipToNum.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class MsgVipAddChipTo : MsgBase
    {
        public int toNum;
        public int artifactToNum; //圣器转换的金币（不包含vip）
        public int vipToNum;
        public MsgVipAddChipTo(JObject msgObj)
        {
            JObject result = (JObject)msgObj.GetValue("result");
            toNum = Int(result, "toNum");
            artifactToNum = Int(result, "artifactToNum");
            vipToNum = Int(result, "vipToNum");
        }
    }
}
