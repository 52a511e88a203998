/*
 * Applies the data pushed at login to the client singletons. user_info fills Me and the property
 * syncer. game_data goes to each module's setter, and room_list finishes login by raising
 * "login_finish". item_list fills the bag, and chg applies later deltas to Me, Bag and
 * ActivityHuntShark.
 */
namespace Fish
{
    // 登录: bind_user 之后服务器推送 user_info, game_data, room_list, item_list
    public class HandlerLogin
    {
        // 大厅的 game_data(9999): 登录场景结束时 LobbyPopNotice.Release 会清掉, 大厅公告到达时再交给它
        public static MsgGameData hallData;

        public static void Register()
        {
            NetCenter.Listen("user_info", OnUserInfo);
            NetCenter.Listen("game_data", OnGameData);
            NetCenter.Listen("room_list", OnRoomList);
            NetCenter.Listen("item_list", OnItemList);
            NetCenter.Listen("chg", OnChg);
        }

        // BindUser 的应答
        static void OnUserInfo(object obj)
        {
            var msg = (MsgUserInfo)obj;
            // The receipt is reported before any data is applied.
            BI.Inst.ReportBi(BIEvents.RECV_USER_INFO);
            Me.SetUserInfo(msg);
            // The property syncer gets the same message as Me.
            HandlerPlayerProperty.inst.SetPlayerData(msg);
            EventCenter.Trigger("user_info", msg);
        }

        static void OnGameData(object obj)
        {
            var msg = (MsgGameData)obj;
            // The same message goes to every module in turn.
            Me.SetGameData(msg);
            Bag.inst.SetGameData(msg);
            Certificate.inst.SetGameData(msg);
            GoldenPig.inst.InitGameData(msg);
            LobbyPopNotice.inst.InitGameData(msg);
            // Only gameId 9999 is kept, and a later one replaces it.
            if (msg.gameId == 9999) hallData = msg;
            Lottery.inst.SetLotteryData(msg);
            ShopData.inst.SetGameData(msg);
            Store.inst.SetGameData(msg);
            Sign.inst.InitGameData(msg);
            UserLevel.inst.SetLevelData(msg);
            Weapon.inst.SetWeaponData(msg);
            Wing.inst.SetDressWingId(msg);
        }

        // 房间列表是登录推送的最后一条: 登录完成
        static void OnRoomList(object obj)
        {
            BI.Inst.ReportBi(BIEvents.RECV_ROOM_LIST);
            RoomList.inst.Init((MsgRoomList)obj);
            // Raised after RoomList is initialised. HandlerEquipment sends its config requests on
            // this event.
            EventCenter.Trigger("login_finish");
        }

        static void OnItemList(object obj)
        {
            Bag.inst.SetBagInfo((MsgItemList)obj);
        }

        static void OnChg(object obj)
        {
            var msg = (MsgChg)obj;
            // Every change message is applied whichever user it names. Only this user's triggers a
            // property sync.
            Me.ChangeData(msg);
            Bag.inst.ChangeData(msg);
            ActivityHuntShark.inst.ChangeData(msg);
            if (msg.userId == Me.userId)
                HandlerPlayerProperty.inst.SyncUserData();
        }
    }
}
