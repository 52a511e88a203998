/*
 * Marks login as the current scene, sets the canvas and popup roots, loads the login prefab under
 * UIRoot and starts lobby music; shop data and LobbyPopNotice are released.
 */
using Fish;
using DG.Tweening;

namespace Fish {
public class SceneLogin : UnityEngine.MonoBehaviour
{
	public static string SCENE_LOGIN = "login";
	// Use this for initialization
	void Start () {
        Global.currentScene = SCENE_LOGIN;

        UI.canvas = transform;
		UI.popup = UnityEngine.GameObject.FindGameObjectWithTag("Popup").transform;

		Asset.LoadPrefab(transform.Find("UIRoot"), "ui_login", "login");
        Audio.PlayMusic("bg_lobby");

        ShopData.inst.Release();
		BI.Inst.ReportBi(120002);
	}

	void OnDestroy()
	{
		LobbyPopNotice.inst.Release();
	}
}

}
