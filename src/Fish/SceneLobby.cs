/*
 * Sets up the lobby scene. It assigns the static UI roots, loads the lobby prefabs and sends the
 * startup requests. Shortly after, it decides whether to leave for the guide or game scene, or to
 * stay and remove the loading overlay.
 */
using Fish;
using DG.Tweening;

namespace Fish {
public class SceneLobby : UnityEngine.MonoBehaviour
{
    public static string SCENE_LOBBY = "lobby";

    /// <summary>
    /// Static, so it persists across lobby visits; once set, a zero-exp player is not sent off
    /// automatically again.
    /// </summary>
    private static bool autoPlayed = false;
    public static bool autoPlayedState {
        get {return autoPlayed;}
        set { autoPlayed = value;}
    }
    void Start()
    {
        Global.currentScene = SCENE_LOBBY;
        BI.Inst.ReportBi(120003);

        UI.canvas = transform;
        UI.view = UnityEngine.GameObject.FindGameObjectWithTag("View").transform;
        UI.popup = UnityEngine.GameObject.FindGameObjectWithTag("Popup").transform;

        UnityEngine.Transform ui_transform = UnityEngine.GameObject.Find("UI").transform;

        Asset.LoadPrefab(ui_transform, "ui_lobby", Hall.show_troy ? "lobby_mode" : "lobby_mode_new");
        Asset.LoadPrefab(ui_transform, "ui_lobby", "lobby");
        Asset.LoadPrefab(ui_transform, "ui_dock", "dock_lobby");
        NetSender.BagInfo();
        NetSender.UpdateLotteryTypes();
        NetSender.RequestStoreConfig();

        HandlerPlayerProperty.inst.SyncUserData();
        NetSender.SendFishMsg("user", "hallNotice");
        Utils.ListenNextDay();

		Invoke("CheckAutoQuickStart", 0.04f);
    }

	void CheckAutoQuickStart()
	{
        // 如果没玩过自动玩（上线），第1层必去新手关，如果进入过房间，请不要中途回来
		if (!autoPlayed && Me.exp == 0 && !GuideManager.inst.IsSkipForceGuide()) {
			autoPlayed = true;
            SceneLoading.LoadScene("guide", "game");
		} else if (!autoPlayed && Me.exp == 0) {
			autoPlayed = true;
            SceneLoading.LoadScene("game", "game");
        } else if (RoomList.inst.autoQuickStart) {//房间切换时自动退出大厅
			RoomList.inst.autoQuickStart = false;
            SceneLoading.LoadScene("game", "game");
		} else if (Logic.enterRoomId > 0) {
            SceneLoading.LoadScene("game", "game");
		} else {
			UnityEngine.Object.Destroy(UnityEngine.GameObject.Find("Canvas/loading"));
		}
	}
}

}
