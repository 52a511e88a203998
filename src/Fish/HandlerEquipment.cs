/*
 * Keeps cannon, wing and VIP-description state in step with server replies. Register hooks four
 * network messages and the local "login_finish" event. That event is raised by
 * HandlerLogin.OnRoomList, and its handler requests three config types plus wing info. Those
 * replies return through OnGameConfig and OnWingInfo. OnGameConfig routes each reply by its
 * configType string, so the requested names and the compared names must match.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
    // 装备: 炮台解锁/更换, 翅膀信息, VIP 说明等服务器配置
    public class HandlerEquipment
    {
        public static void Register()
        {
            NetCenter.Listen("game_activeGunCrg", OnActiveGun);
            NetCenter.Listen("game_update_wing_info", OnWingInfo);
            NetCenter.Listen("game_set_wing_state", OnWingState);
            NetCenter.Listen("game_get_game_config", OnGameConfig);
            // Runs on every "login_finish" trigger, so each completed login asks for the configs
            // again.
            EventCenter.Listen("login_finish", arr =>
            {
                NetSender.GetGameConfig("vip_desc");
                NetSender.GetGameConfig("display_wing");
                NetSender.GetGameConfig("display_gun_crg");
                NetSender.GetWingInfo();
            });
        }

        // 已解锁炮台列表 -> 打开装备界面
        static void OnActiveGun(object obj)
        {
            var msg = (MsgActiveGun)obj;
            Weapon.inst._unLockList = msg.activeGuns;
            Weapon.inst.gunCrgId = msg.crgId;
            // Prefers the display list from the "display_gun_crg" config and falls back to the
            // unlocked list while that config is still null.
            Weapon.ShowGunList = GameConfig.inst.gunConfig ?? msg.activeGuns;
            var view = UIPopup.Load<Equipment>("ui_lobby", "equipment");
            // Load can return null. The unlock state above is stored even then.
            if (view != null)
                view.ShowView();
        }

        static void OnWingInfo(object obj)
        {
            var msg = (MsgUserWingInfo)obj;
            // A non-zero code leaves the earlier wing state untouched.
            if (msg.code != 0)
                return;
            Wing.inst.InitWingsInfo(msg.wingExpire, msg.wingState);
        }

        // 翅膀技能开关的结果: 服务器的 state 0/1 即本地的 1/2 (同 update_wing_info 的 wing_effect_state)
        static void OnWingState(object obj)
        {
            // Parsed from raw JSON, with the payload nested under "result".
            var result = (JObject)((JObject)obj)["result"];
            if ((int)result["code"] == 0)
                Wing.inst.SetWingState((int)result["wingId"] - 10000, (int)result["state"] + 1);
        }

        static void OnGameConfig(object obj)
        {
            var msg = (MsgGameConfig)obj;
            // Any other configType falls through and is ignored.
            if (msg.configType == "vip_desc")
                GameConfig.inst.SetGameVipConfig(msg.configs);
            else if (msg.configType == "display_wing")
                Wing.inst.SetAvailableWingIds(msg.wings);
            else if (msg.configType == "display_gun_crg")
                GameConfig.inst.SetGameGunConfig(msg.guns);
        }
    }
}
