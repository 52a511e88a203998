/*
 * Maps each mission id in the monopoly table to the image and title resource names shown on the
 * level selection and purchase screens, and returns them by mission id. Every column except the
 * key is copied as a raw string, so an empty cell yields an empty name rather than an error.
 */
using System.Collections.Generic;

namespace Fish
{
    partial class Config
    {
        public class ConfigMonopoly
        {
            public int      missionId;
            public string   map;                          //小地图
            public string   bg;                           //背景图
            public string   level_image;                  //选择界面的关卡图标         
            public string   level_title;                  //选择界面的关卡标题
            public string   transfer_left_image;          //选择界面的关卡传送门资源
            public string   transfer_right_image;         //选择界面的关卡传送门资源
            public string   gift_image;                   //选择界面的关卡购买界面的礼包
            public string   level_item_title_image;       //选择界面的关卡购买界面的道具说明
        }

        private Dictionary<int, ConfigMonopoly> configMonopolyDic = new Dictionary<int, ConfigMonopoly>();

        private void LoadConfigMonopoly()
        {
            var raw = LoadRawTable("ct_monopoly");
            foreach (KeyValuePair<string, Dictionary<string, string>> pair in raw)
            {
                int missionId = int.Parse(pair.Key);
                Dictionary<string, string> value = pair.Value;

                // No numeric parsing happens past the key. This loader can only fail on a
                // non-numeric or duplicate mission id, or on a missing column.
                ConfigMonopoly _value = new ConfigMonopoly();
                _value.missionId = missionId;
                _value.map = value["map"];
                _value.bg = value["bg"];
                _value.level_image = value["level_image"];
                _value.level_title = value["level_title"];
                _value.transfer_left_image = value["transfer_left_image"];
                _value.transfer_right_image = value["transfer_right_image"];
                _value.gift_image = value["gift_image"];
                _value.level_item_title_image = value["level_item_title_image"];               
                configMonopolyDic.Add(missionId, _value);
            }
        }

        /// <summary>
        /// Takes a mission id, which is the table's key column, and returns null when that mission
        /// has no row.
        /// </summary>
        public static ConfigMonopoly GetConfigMonopoly(int rank)
        {
            if (inst.configMonopolyDic.ContainsKey(rank))
            {
                return inst.configMonopolyDic[rank];
            }
            
            return null;
        }
    }
}
