/*
 * The config and info messages fill the static ArtifactData, and both trigger artifact_update. A
 * successful use triggers artifact_use and then asks the server for artifact info. That reply
 * comes back through OnArtifactInfo and refreshes the items and additions.
 */
namespace Fish
{
    // 神器: 升级配置, 神器信息, 激活/升级
    public class HandlerArtifact
    {
        public static void Register()
        {
            NetCenter.Listen("game_get_artifact_upgrade_conf", OnArtifactConfig);
            NetCenter.Listen("game_get_artifact_info", OnArtifactInfo);
            NetCenter.Listen("game_use_artifact", OnArtifactUse);
        }

        static void OnArtifactConfig(object obj)
        {
            var msg = (MsgArtifactConfig)obj;
            ArtifactData.config = msg.dict;
            ArtifactData.desc = msg.desc;
            EventCenter.Trigger("artifact_update");
        }

        static void OnArtifactInfo(object obj)
        {
            var msg = (MsgGetArtifactInfo)obj;
            ArtifactData.items = msg.items;
            // Items with id 3555 set reward_addition and items with id 3556 set buy_addition. If
            // several items match, the last one wins. If none match, the previous values stay.
            foreach (var item in msg.items)
            {
                if (item.itemId == 3555)
                    ArtifactData.reward_addition = item.addition;
                else if (item.itemId == 3556)
                    ArtifactData.buy_addition = item.addition;
            }
            EventCenter.Trigger("artifact_update");
        }

        static void OnArtifactUse(object obj)
        {
            // A failed use is dropped silently, and no info refresh is requested.
            if (((MsgArtifactUse)obj).code != 0)
                return;
            EventCenter.Trigger("artifact_use");
            NetSender.SendFishMsg("game", "get_artifact_info");
        }
    }
}
