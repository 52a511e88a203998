/*
 * Parses the artifact list reply into Item objects, one per artifact_info entry in array order.
 * The itemId arrives as text and is turned into a numeric id through Config.GetItemId, the same
 * lookup MsgArtifactConfig uses for its keys, so ids from both replies come from one mapping.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// 获取神器信息
    /// </summary>
    public class MsgGetArtifactInfo : MsgBase
    {
        public class Item
        {
            /// <summary>神器id</summary>
            public int itemId;
            /// <summary>神器图标</summary>
            public string itemIcon;
            /// <summary>神器名称</summary>
            public string itemName;
            /// <summary>神器当前等级0，1，2，3...11(11表示神器满级)</summary>
            public int level;
            /// <summary>神器当前状态; 0：默认为要进行升级; 1：当前为升级进度未完成; 2：为神器已 点亮;</summary>
            public int state;
            /// <summary> 当前装备碎片数(仅状态1下有此数据项)</summary>
            public int currCount;
            /// <summary>当前升级需要碎片数(仅状态1下有此数据项)</summary>
            public int needCount;
            /// <summary>加成</summary>
            public int addition;

        }
        public List<Item> items;

        public MsgGetArtifactInfo(JObject jobj)
        {
            JObject result = (JObject)jobj.GetValue("result");
            JArray jarray = (JArray)result.GetValue("artifact_info");
            items = new List<Item>();

            // Count is read once into size; artifact_info is required, and a missing array makes
            // the Count access throw.
            for (int i = 0, size = jarray.Count; i < size; ++i)
            {
                JObject item = (JObject)jarray[i];
                Item temp = new Item();
                var itemid = String(item, "itemId");
                temp.itemId = Config.GetItemId(itemid);
                temp.itemIcon = String(item, "itemIcon");
                temp.itemName = String(item, "itemName");
                temp.level = Int(item, "level");
                temp.state = Int(item, "state");
                // currCount and needCount are read for every item, whatever its state.
                temp.currCount = Int(item, "currCount");
                temp.needCount = Int(item, "needCount");
                temp.addition = Int(item, "addition");
                items.Add(temp);
            }
        }
    }
}
