/*
 * Runs the loading scene between other scenes. The static LoadScene stores the target scene and
 * picks the resource groups to sync, then switches to the loading scene. There Start shows the
 * background and Preload syncs the manifest, retrying each second on failure. loading.Sync then
 * receives the instance LoadScene as its completion callback, and that callback opens the target.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Fish {
public class SceneLoading : MonoBehaviour
{
	public static string SCENE_LOADING = "loading";

	/// <summary>
	/// Statics survive the scene switch, which is how the target and the group list reach the new
	/// instance.
	/// </summary>
	static string nextSceneName = "";
	public Loading loading;
	
	static string[] syncGroupName = null;
	static bool configLoaded = false;
	public static void LoadScene(string sceneName, string groupName = null)
	{
		nextSceneName = sceneName;
        if (groupName == null) {
            syncGroupName = null;
		}else if (groupName.Equals("lobby") && Me.exp > 0) {
            syncGroupName = new string[] {"lobby", "game", "game2", "game3", "game4", "game5"};
        } else if (groupName.Equals("game")) {
            // onenter -> finish rookieguide
            if (Logic.enterRoomId > 28005) {//进入大于血战模式房间
                syncGroupName = new string[] { "game", "game2", "game3", "game4", "game5" };
            } else if (Logic.enterRoomId > 28003) {//进入血战模式5人房
                syncGroupName = new string[] { "game", "game2", "game3", "game4" };
            } else if (Logic.enterRoomId > 28002) {//进入蔬菜派对房间
                syncGroupName = new string[] { "game", "game2", "game3" };
            } else if (Logic.enterRoomId > 28001) {//进入海陆空
                syncGroupName = new string[] { "game", "game2" };
            } else if (Logic.enterRoomId > 0) {
                syncGroupName = new string[] { "game" };
            }
            // no automatic enter room
            else if (Me.weaponId >= RoomList.inst.GetRoomInfo(28006).minWeapon) {//炮台大于血战炮台
                syncGroupName = new string[] {"game", "game2", "game3", "game4", "game5"};
		    } else if (Me.weaponId >= RoomList.inst.GetRoomInfo(28005).minWeapon) {//炮台大于4人血战炮台
                syncGroupName = new string[] {"game", "game2", "game3", "game4"};
		    } else if (Me.weaponId >= RoomList.inst.GetRoomInfo(28003).minWeapon) {//炮台大于蔬菜派对炮台
                syncGroupName = new string[] {"game", "game2", "game3"};
		    } else if (Me.weaponId >= RoomList.inst.GetRoomInfo(28002).minWeapon) {//得到海陆空炮台
                syncGroupName = new string[] {"game", "game2"};
		    } else {
                syncGroupName = new string[] {"game"};
		    }
        } else {
            syncGroupName = new string[] { groupName };
        }
		
		SceneManager.LoadScene(SCENE_LOADING);
	}

	
	void Start ()
	{
		UI.canvas = transform;
        loading.LoadBg(Fish.Global.currentScene, nextSceneName);
        // Deferred with Invoke so Preload runs after Start, not inside it.
        Invoke("Preload", 0.05f);
    }
	
	void Preload ()
	{
		// With no groups, syncing is skipped and the target loads directly.
		if (syncGroupName == null || syncGroupName.Length == 0) {
			Invoke("LoadScene", 0.05f);
			return;
		}
		switch (syncGroupName[0]) {
		case "lobby": BI.Inst.ReportBi(120051); break;
		case "activity": BI.Inst.ReportBi(120053); break;
		case "game": BI.Inst.ReportBi(120055); break;
		}
		Res.SyncManifest((bool success) => {
			if (success) {
				loading.Sync(LoadScene, syncGroupName);
			} else {
				Invoke("Preload", 1);
			}
		});
	}

	void LoadScene ()
	{
		// Reports a BI code for known targets, then requests the load and unloads unused assets.
		if (nextSceneName != null) {
			switch (nextSceneName) {
			case "lobby"        : BI.Inst.ReportBi(120052); break;
			case "activity"     : BI.Inst.ReportBi(120054); break;
			case "game"         : BI.Inst.ReportBi(120056); break;
			}
			SceneManager.LoadScene(nextSceneName);
            Resources.UnloadUnusedAssets();
		}
	}

}

}
