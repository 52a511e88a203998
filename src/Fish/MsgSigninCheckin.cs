/*
 * Parses a check-in reply into a result code, reward items and an optional artifact bonus. Rewards
 * and the bonus are read only when code is 0 and their keys exist. Each reward name is turned into
 * an item id through Config.GetItemId.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Fish
{
    public class MsgSigninCheckin : MsgBase
    {
        public MsgSigninCheckin(JObject jobj)
        {
            JObject obj = Get<JObject>(jobj, "result");
            code = Int(obj, "code", 0);

            if (code == 0 && obj["rwd"] != null)
            {
                JArray rwd = Get<JArray>(obj, "rwd");
                for (int i = 0, cnt = rwd.Count; i < cnt; ++i)
                {
                    JObject item = (JObject)rwd[i];
                    int itemId = Config.GetItemId(String(item, "name", ""));
                    int count = Int(item, "count", 0);
                    // Items keep the order of the rwd array.
                    MsgGiftItem giftItem = new MsgGiftItem(itemId, count, -1);
                    items.Add(giftItem);
                }
            }

            if (code == 0 && obj["artifact_addition"] != null)
            {
                JObject item = Get<JObject>(obj, "artifact_addition");
                // The bonus object is created only when itemId is present. ratio is then cast
                // directly, so it must exist too.
                if (item["itemId"] != null)
                {
                    artifactAddition = new MsgArtifactAddition();
                    artifactAddition.itemId = Config.GetItemId((string)item["itemId"]);
                    artifactAddition.ratio = (int)item["ratio"];
                }
            }
        }

        public int code;
        public MsgArtifactAddition artifactAddition;
        public List<MsgGiftItem> items = new List<MsgGiftItem>();
    }
}
