/*
 * Parses a free-coin reward reply. Code and type come from "result", VIP and chip figures from
 * "result.res", and the gained amount from the first entry of its "rewards" array. An optional
 * artifact bonus comes from "result.artifact_addition".
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    public class MsgFreeCoinReward : MsgBase
    {
        public int code;
        public int type;
        public int gain;
        public int vipReward;
        public int vipLevel;
        public int baseChip;
        public int factor;
        public MsgArtifactAddition artifactItem;
        public int artifactChip;

        public MsgFreeCoinReward(JObject obj)
        {
            JObject res = (JObject) obj["result"];
            code = Int(res, "code", 0);
            type = Int(res, "type", 0);
            JObject response = (JObject) res["res"];
            vipReward = Int(response, "vipAdd");
            vipLevel = Int(response, "vip");
            baseChip = Int(response, "baseChip");
            factor = Int(response, "factor");

            // gain stays 0 when "res" or its "rewards" array is missing. Only element 0 is read,
            // so any further reward entries are ignored.
            if (response != null)
            {
                JArray rewards = (JArray) response["rewards"];
                if (rewards != null)
                {
                    JObject reward = (JObject) rewards[0];
                    gain = Int(reward, "count");
                }
            }

            // artifactItem stays null unless the reply carries "artifact_addition", so callers
            // must check it before use.
            JObject artifact = (JObject) res["artifact_addition"];
            if (artifact != null)
            {
                // The itemId key holds a name string, which Config.GetItemId converts to a numeric
                // id.
                int itemId = Config.GetItemId(String(artifact, "itemId", ""));
                artifactChip = Int(artifact, "add_chip", 0);
                int ratio = Int(artifact, "ratio", 0);
                artifactItem = new MsgArtifactAddition();
                artifactItem.itemId = itemId;
                artifactItem.ratio = ratio;
            }
        }
    }
}
