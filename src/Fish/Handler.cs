/*
 * Holds shared boss progress values, a one-time setup that wires the server-message listeners of
 * every handler class, and a lookup from server item names to client item ids. Other handlers
 * write into the shared instance. For example, the activity handler stores the fortune boss level
 * and value and the shenniu value here.
 */
using System.Collections.Generic;

namespace Fish
{
    // 服务器消息 -> 数据模型 -> EventCenter 事件; 游戏启动时调用 Handler.RegisterAll()
    public class Handler
    {
        /// <summary>
        /// Single shared instance. HandlerActivity writes the fortune boss and shenniu updates into
        /// its fields.
        /// </summary>
        public static Handler inst = new Handler();

        public int goldOfWealthLevel = 1;   //财神等级 fortune_boss_update
        public int goldOfWealthValue = 0;
        public int shenniuValue = 0;        //神牛 shenniu_boss_update

        static bool registered = false;

        public static void RegisterAll()
        {
            // A second call returns at once, so no listener is registered twice.
            if (registered)
                return;
            registered = true;
            HandlerLogin.Register();
            HandlerLobby.Register();
            HandlerGame.Register();
            HandlerSkill.Register();
            HandlerStore.Register();
            HandlerActivity.Register();
            HandlerArtifact.Register();
            HandlerRewards.Register();
            HandlerBag.Register();
            HandlerEquipment.Register();
            HandlerGifts.Register();
            HandlerActivities2.Register();
            HandlerArena.Register();
            HandlerBoss.Register();
        }

        // 服务器道具名 -> 客户端道具Id
        static readonly Dictionary<string, int> itemNames = new Dictionary<string, int>
        {
            { "chip", ItemId.COIN }, { "gold", ItemId.COIN }, { "diamond", ItemId.DIAMOND },
        };

        /// <summary>
        /// "chip" and "gold" both map to COIN. Any other name is parsed as a number, so "1001"
        /// gives 1001 and "abc" gives 0.
        /// </summary>
        public static int GetItemIdInClient(string name)
        {
            int id;
            if (itemNames.TryGetValue(name, out id))
                return id;
            return int.TryParse(name, out id) ? id : 0;
        }
    }
}
