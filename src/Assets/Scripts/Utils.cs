using System;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    public class Utils
    {
        // 服务器消息的键：cmd，有 action 时为 cmd_action（与 MsgBase.Convert 的 case 一致）
        public static string GetCmdAction(JObject jobj)
        {
            string cmd = (string)jobj["cmd"];
            JToken action = jobj["action"];
            JObject result = jobj["result"] as JObject;
            if ((action == null || action.Type == JTokenType.Null) && result != null)
                action = result["action"];
            string act = action == null || action.Type == JTokenType.Null ? null : action.ToString();
            if (string.IsNullOrEmpty(act) || act == "null")
                return cmd;
            return cmd + "_" + act;
        }
    }
}
