/*
 * Registers the game's wrapper classes with a Lua state inside nested module scopes, so Lua sees
 * them as Fish members, nested types under their outer type's name, and TMPro.TMP_Text.
 */
using LuaInterface;

// 由 LuaClient 按名字找到并调用: 把各 *Wrap 注册进 Lua (与 tolua 生成的 LuaBinder 相同)
public static class LuaBinder
{
    public static void Bind(LuaState L)
    {
        // The null module is the global scope, and each BeginModule below is paired with an
        // EndModule, so the final EndModule closes this one.
        L.BeginModule(null);
        L.BeginModule("Fish");
        Fish_WindowBaseWrap.Register(L);
        Fish_ActivityTipsPointerWrap.Register(L);
        Fish_DockWrap.Register(L);
        Fish_DockManagerWrap.Register(L);
        Fish_EFixedBallTypeWrap.Register(L);
        Fish_EaseTypeWrap.Register(L);
        Fish_FlipCardWrap.Register(L);
        Fish_GActionSequenceWrap.Register(L);
        Fish_GActionShowWrap.Register(L);
        Fish_GActionSpawnWrap.Register(L);
        Fish_GActionTintToWrap.Register(L);
        Fish_HallWrap.Register(L);
        Fish_LobbyPopNoticeWrap.Register(L);
        Fish_LogicWrap.Register(L);
        Fish_LoopFlashDntgWrap.Register(L);
        Fish_MsgBaseWrap.Register(L);
        Fish_MsgArtifactAdditionWrap.Register(L);
        Fish_ResWrap.Register(L);
        Fish_RoomListWrap.Register(L);
        Fish_UIPopupPropertyWrap.Register(L);
        Fish_UIScrollRectWrap.Register(L);
        Fish_UIScrollViewWrap.Register(L);
        // A nested type is registered in a module named after its outer class, so Lua reaches this
        // one as Fish.Dock.Position.
        L.BeginModule("Dock");
        Fish_Dock_PositionWrap.Register(L);
        L.EndModule();
        L.BeginModule("RoomList");
        Fish_RoomList_RoomInfoWrap.Register(L);
        L.EndModule();
        // Two levels deep, this gives Fish.MsgGameData.GData.HighVipBack, and the two EndModule
        // calls after it step back out to Fish.
        L.BeginModule("MsgGameData");
        L.BeginModule("GData");
        Fish_MsgGameData_GData_HighVipBackWrap.Register(L);
        L.EndModule();
        L.EndModule();
        // Fish is closed before TMPro opens, so TMPro sits at the top level and not inside Fish.
        L.EndModule();
        L.BeginModule("TMPro");
        TMPro_TMP_TextWrap.Register(L);
        L.EndModule();
        L.EndModule();
    }
}
