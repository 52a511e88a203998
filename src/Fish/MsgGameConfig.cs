/*
 * Parses a game-config reply whose payload shape depends on "config_type". "vip_desc" gives an
 * object mapping numeric-string keys to text; "display_wing" and "display_gun_crg" give int
 * arrays; "big_nian" gives an object of reward arrays. Only the field matching the type is filled,
 * so wings, guns and nianRewards stay null for any other type. configs is always created but stays
 * empty unless the type is "vip_desc".
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    public class MsgGameConfig : MsgBase
    {
        public int userId;
        public int gameId;
        public int code;
        public string configType;
        public Dictionary<int, string> configs = new Dictionary<int, string>();
        public List<int> wings; //显示翅膀列表
        public List<int> guns;//显示炮台列表
        public Dictionary<string, List<NianReward>> nianRewards;
        
        public MsgGameConfig(JObject obj)
        {
            JObject result = (JObject) obj["result"];
            userId = Int(result, "userId", 0);
            gameId = Int(result, "gameId", 0);
            code = Int(result, "code", 0);
            configType = String(result, "config_type", "");
            if ("vip_desc" == configType)
            {
                var objConfig = (JObject) result["config"];
                foreach(var item in objConfig)
                {
                    // Each key must parse as an int, so a non-numeric key throws, and two keys
                    // parsing to the same value (e.g. "1" and "01") make Add throw.
                    int key =  int.Parse(item.Key);
                    string value = (string) item.Value;
                    configs.Add(key, value);
                }
            } 
            else if ("display_wing" == configType)
            {
                wings = new List<int>();
                JArray objConfig = (JArray) result["config"];
                for (int i = 0; i < objConfig.Count; i++)
                {
                    Debug.Log("display_wing:" + objConfig[i]);
                    wings.Add((int) objConfig[i]);
                }
            }
            else if ("display_gun_crg" == configType)
            {
                var config = (JArray) result["config"];
                guns = new List<int>();
                for (int i = 0; i < config.Count; i++)
                {
                    guns.Add((int) config[i]);
                }
            }
            else if ("big_nian" == configType)
            {
                var configObj = (JObject) result["config"];
                nianRewards = new Dictionary<string, List<NianReward>>();
                foreach (var item in configObj)
                {
                    var key = item.Key;
                    // Each value under a "big_nian" key must be an array of reward objects
                    // carrying "icon" and "desc".
                    var val = (JArray)item.Value;
                    var list = new List<NianReward>();
                    for (int i = 0; i < val.Count; i++)
                    {
                        var reward = (JObject) val[i];
                        var pic = String(reward, "icon", "");
                        var desc = Config.Str(String(reward, "desc", ""));
                        // The greedy group captures the text after the fixed prefix up to the last
                        // '*' that is followed by digits, and the second group captures those
                        // digits. On a match, the text is rebuilt through a localised format
                        // string with both groups; otherwise the already localised text goes
                        // through Config.Str once more.
                        var r = new Regex(@"激光(.*)\*(\d+)");
                        var match = r.Matches(desc);
                        if (match.Count != 0)
                        {
                            desc = string.Format(Config.Str("激光{0}*{1}"), match[0].Groups[1], match[0].Groups[2]);
                        }
                        else
                        {
                            desc = Config.Str(desc);
                        }
                        var data = new NianReward{pic = pic, desc = desc};
                        list.Add(data);
                    }
                    // Each JSON key becomes one dictionary entry holding its rewards in array
                    // order.
                    nianRewards.Add(key, list);
                }
            }
        }
        
    }
}
