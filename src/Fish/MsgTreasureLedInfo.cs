/*
 * Reads a status code and a list of led_msg_list entries from a message's result, each entry
 * holding a user name, map type and item name as strings.
 */
using System;
using System.Collections.Generic;
using Fish;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    public class MsgTreasureHunterLed : MsgBase
    {
        public int code;
        public List<LedItem> led_msg_list = new List<LedItem>();


        public MsgTreasureHunterLed(JObject msgObj)
        {
            JObject result = (JObject)msgObj.GetValue("result");
            code = Int(result, "code");
            JArray json_led_msg_list = (JArray)result.GetValue("led_msg_list");
            // Without a led_msg_list array the list stays empty; entries keep the order of the
            // array.
            if(json_led_msg_list != null)
            {
                foreach (JObject i in json_led_msg_list)
                {
                    led_msg_list.Add(new LedItem(String(i, "user_name"), String(i, "treasure_map_type"), String(i, "item_name")));
                }
            }
        }

        public class LedItem
        {
            public string user_name;
            public string treasure_map_type;
            public string item_name;
            /// <summary>
            /// Argument order is user, type, item, matching the keys read in the constructor above.
            /// </summary>
            public LedItem(string user, string type, string item)
            {
                user_name = user;
                treasure_map_type = type;
                item_name = item;
            }
        }
    }
}
