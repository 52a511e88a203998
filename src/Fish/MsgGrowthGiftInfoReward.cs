/*
 * Reads the reply to claiming a growth-gift level: result.code plus each rwd entry as a
 * MsgGiftItem. Ids above 10000 are lowered by 10000 (13104 becomes 3104), the same way
 * MsgGrowthGiftInfo treats level items.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class MsgGrowthGiftInfoGet : MsgBase
    {
        public int code;
        public List<MsgGiftItem> items = new List<MsgGiftItem>();
        public MsgGrowthGiftInfoGet(JObject jobj)
        {
            JObject jarrResult = (JObject)jobj.GetValue("result");
            code = Int(jarrResult, "code");
            JArray jarrRwd = (JArray)jarrResult.GetValue("rwd");
            for (int i = 0; i < jarrRwd.Count; i++)
            {
                JObject jarrItem = (JObject)jarrRwd[i];
                int itemId = Int(jarrItem, "itemId");
                int count = Int(jarrItem, "count");
                if(itemId > 10000)
                {
                    itemId -= 10000;
                }
                MsgGiftItem item = new MsgGiftItem(itemId, count);
                items.Add(item);
            }
        }
    }
}
