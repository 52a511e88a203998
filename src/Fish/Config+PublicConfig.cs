/*
 * Loads a single JSON object of public settings and keeps it both as a JObject and as a
 * key-to-token dictionary. Scalar settings are read through jsonMsgHelper, with a fallback
 * argument given for each key. The two reward settings are nested objects, converted into
 * item-id-to-count dictionaries.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    partial class Config
    {
        JObject jObjPublicConfig;
        private Dictionary<string, JToken> publicConfigers = new Dictionary<string, JToken> ();
        private MsgBase jsonMsgHelper = new MsgBase();
        
        private void LoadPublicConfigs()
        {
            jObjPublicConfig = LoadJsonFile("cj_public");
            if(jObjPublicConfig == null)
            {
                // A null result is replaced with an empty object, so the getters below can read it
                // without a null check.
                jObjPublicConfig = new JObject();
            }
        
            foreach (var pair in jObjPublicConfig)
            {
                publicConfigers.Add(pair.Key, pair.Value);
            }
        }

        //显示大赛奖杯开关
        public static bool IsUseFishMedal()
        {
            return inst.jsonMsgHelper.Bool(inst.jObjPublicConfig, "isUseFishMedal", true);
        }

        //存在周会员
        public static Dictionary<int, int> WeekMemberReward()
        {
            Dictionary<int, int> memberRewardItems = new Dictionary<int, int> ();
            JToken weekMemberReward;
            if (inst.publicConfigers.TryGetValue ("weekMemberReward", out weekMemberReward)) {
                foreach (var pair in (JObject)weekMemberReward) {
                    // Each property name is parsed as an item id and its value is cast to int:
                    // {"101": 5, "102": 2} gives {101: 5, 102: 2}. A token that is not an object
                    // makes the cast to JObject throw.
                    memberRewardItems.Add(int.Parse(pair.Key), (int)pair.Value);
                }
            }
            // A fresh dictionary is built on each call, so callers may modify it. It is empty when
            // the setting is absent.
            return memberRewardItems;
        }

        //实名认证公共配置
        public static Dictionary<int, int> RealNameAuthReward()
        {
            Dictionary<int, int> authRewardItems = new Dictionary<int, int> ();
            JToken authReward;
            if (inst.publicConfigers.TryGetValue ("realNameAuthReward", out authReward)) {
                foreach (var pair in (JObject)authReward) {
                    authRewardItems.Add(int.Parse(pair.Key), (int)pair.Value);
                }
            }
            return authRewardItems;
        }

        public static string RealNameAuthUrl()
        {
            return inst.jsonMsgHelper.String(inst.jObjPublicConfig, "realNameAuthUrl", "");
        }

        public static int CloudId()
        {
            return inst.jsonMsgHelper.Int(inst.jObjPublicConfig, "cloudId", 0);
        }

        //BI埋点上报URL
        public static string BIReportUrl()
        {
            return inst.jsonMsgHelper.String(inst.jObjPublicConfig, "BIReportUrl", "");
        }

        //vip对应的充值金额  用于冲VIP
        public static int vipRecharge(int vipLevel)
        {
            // The key is built from the level: vipRecharge(3) asks for "vipRecharge3", with 0 as
            // the fallback argument.
            return inst.jsonMsgHelper.Int(inst.jObjPublicConfig, "vipRecharge" + vipLevel, 0);
        }
    }
}
