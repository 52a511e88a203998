/*
 * Loads wing rows keyed by wing id and returns a row by id, or null. Each row holds an icon, a
 * name, a name picture, skill text, two integer flags, picture and spine resource names, an obtain
 * text and a float UI scale.
 */
using System.Collections.Generic;
using System.Globalization;

namespace Fish
{
    partial class Config
    {
        public class ConfigWing
        {
            public int wingId;
            public string wingIcon;
            public string name;
            public string namePicture;
            public string skillDescribe;
            public int skillSwitch;//翅膀是否生效
            public int permanent;  //是否永久
            public string wingPicture;
            public string wingSpine;
            public string obtain;
            public float ui_scale;//UI缩放值
        }

        private Dictionary<int, ConfigWing> configWingsDic = new Dictionary<int, ConfigWing>();

        private void LoadConfigWing()
        {
        	var raw = LoadRawTable("ct_wing");
            foreach (KeyValuePair<string, Dictionary<string, string>> pair in raw)
            {
                int wingId = int.Parse(pair.Key);
                Dictionary<string, string> value = pair.Value;

                ConfigWing item = new ConfigWing();
                item.wingId = wingId;
                // Headers use snake_case while fields use camelCase, so wing_icon fills wingIcon.
                // Renaming a column requires changing its string here.
                item.wingIcon = value["wing_icon"];
                item.name = value["name"];
                item.namePicture = value["name_picture"];
                item.skillDescribe = value["skill_describe"];
                item.skillSwitch = int.Parse(value["skill_switch"]);
                item.permanent = int.Parse(value["permanent"]);
                item.wingPicture = value["wing_picture"];
                item.wingSpine = value["wing_spine"];
                item.obtain = value["obtain"];
                // InvariantCulture keeps "1.5" parsing the same on devices whose locale uses a
                // comma as the decimal separator.
                item.ui_scale = float.Parse(value["ui_scale"], CultureInfo.InvariantCulture);
                configWingsDic.Add(wingId, item);
            }
        }

        /// <summary>
        /// The argument is matched against the wing id key; an unknown id returns null.
        /// </summary>
        public static ConfigWing GetConfigWing(int rank)
        {
            if (inst.configWingsDic.ContainsKey(rank))
            {
                return inst.configWingsDic[rank];
            }
            
            return null;
        }
    }
}
