/*
 * Drives the game scene. Awake finishes the loading overlay it was handed. Start resets the static
 * UI roots, picks arena or normal quick start from Logic.enterRoomId, and applies the saved
 * graphics and frame-rate settings. When the table_info event arrives, it loads the room
 * background, the player and dock prefabs, and the in-game view components, then removes the
 * overlay after a short delay. Update watches for screen size changes, and OnDestroy and the
 * logout handler release shared singletons and state.
 */
using System;
using Fish;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Fish {
public class SceneGame : MonoBehaviour
{
	public static string SCENE_GAME = "game";

	public Loading loading;

	TextMeshProUGUI tips;
	Transform root3D;
	Transform rootUI;
	GameObject view;
	/// <summary>
	/// Last seen screen size; Update compares against these every frame to detect a resize.
	/// </summary>
	int lastScreenWidth;
	int lastScreenHeight;

	void Awake ()
	{
		loading.LoadBg("lobby", "game");
		loading.FinishLoading();
		// Keeps the overlay's text field so Start can write the tip into it; the overlay itself
		// lives until DestroyLoading.
		tips = loading.tips2;
	}

	void Start ()
	{
		Global.currentScene = SCENE_GAME;
		BI.Inst.ReportBi(120004);

		// Recorded before Position.Init, otherwise the fields would still be zero and the first
		// Update would treat it as a resize.
		lastScreenWidth = Screen.width;
		lastScreenHeight = Screen.height;
		Position.Init();

		AutoFire.inst.StopAutoFire(false);

		tips.text = Loading.tips;
		NetSender.BagInfo();

		// Each scene points these static roots at its own objects, so they must be set before any
		// prefab or popup uses them here.
		UI.canvas = transform;
		UI.view = GameObject.FindGameObjectWithTag("View").transform;
		UI.popup = GameObject.FindGameObjectWithTag("Popup").transform;
		UI.popTop = GameObject.FindGameObjectWithTag("PopTop").transform;
		UI.EffectUpperRoot = GameObject.FindGameObjectWithTag("EffectUpperRoot").transform;
		UI.Effect = GameObject.FindGameObjectWithTag("EffectRoot").transform;
		root3D = GameObject.Find("Root3D").transform;
		rootUI = GameObject.Find("RootUI").transform;
		view = GameObject.FindGameObjectWithTag("View");

		// Room ids from 28010 up go through the arena quick start, which takes no id; e.g. 28003
		// instead sends QuickStart(28003).
		if (Logic.enterRoomId >= 28010) {
			Arena.inArena = true;
			NetSender.ArenaQuickStart();
		} else {
			Arena.inArena = false;
			NetSender.QuickStart(Logic.enterRoomId);
		}
        // Cleared after use so the lobby's CheckAutoQuickStart, which reloads the game while this
        // is above zero, does not send the player back.
        Logic.enterRoomId = 0;
		HandlerPlayerProperty.inst.SyncUserData();
		// Called with null because neither handler reads its argument; the same methods also run
		// on the set_graphic_quality event.
		SetGraphicQuality(null);
		SetFPSLevel(null);

		// Added in Start, unlike the views in OnEventTableInfo, which wait for table data.
		view.AddComponent<GameTaskManagerView>();
	}
	
	void OnEnable ()
	{
		// Each Listen is paired with an Ignore in OnDisable using the same method, so both lists
		// must be changed together.
		EventCenter.Listen("table_info", OnEventTableInfo);
		EventCenter.Listen("set_graphic_quality", SetGraphicQuality);
		// Both handlers hang on set_graphic_quality, so one settings event reapplies quality and
		// frame rate together.
		EventCenter.Listen("set_graphic_quality", SetFPSLevel);
		EventCenter.Listen("login_out_ret", OnSDKLogout);
	}

	void OnDisable ()
	{
		EventCenter.Ignore("table_info", OnEventTableInfo);
		EventCenter.Ignore("set_graphic_quality", SetGraphicQuality);
		EventCenter.Ignore("set_graphic_quality", SetFPSLevel);
		EventCenter.Ignore("login_out_ret", OnSDKLogout);
	}

	void OnDestroy ()
	{
		UnityEngine.Debug.Log("SceneGame OnDestroy");
		NewbieReward.inst.ResetNewbieData();
		GoldenPig.inst.GoldenPigRelease();
		NianMonster.inst.Destory();
		AutoFire.inst.StopAutoFire(false);
	}

	void Update()
	{
		// E.g. going from 1920x1080 to 1080x1920 re-runs Position.Init once and fires
		// screen_size_changed, after which the stored size matches again.
		if (lastScreenWidth != Screen.width || lastScreenHeight != Screen.height) {
			lastScreenWidth = Screen.width;
			lastScreenHeight = Screen.height;
			Position.Init();
			EventCenter.Trigger("screen_size_changed");
		}
	}

	void OnSDKLogout(object[] a)
	{
		// Releases game state and closes the network monitor before forcing logout, then goes
		// through the loading scene to login with no sync group.
		Fish.Game.Release();
		NetMonitor.Inst.Close();
		Me.ForceLogout();
		SceneLoading.LoadScene("login");
	}

	void OnEventTableInfo (object[] arr)
	{
		LobbyModeTips.enteredRoom = true;
		// Thresholds are checked from the top down; e.g. 280055000 is below 280060000 but at least
		// 280050000, giving scene_bg_4.
		if (Fish.Game.roomId >= 280060000) {
			Asset.LoadPrefab(root3D, "effect", "scene_bg_5");
		} else if (Fish.Game.roomId >= 280050000) {
			Asset.LoadPrefab(root3D, "effect", "scene_bg_4");
		} else if (Fish.Game.roomId >= 280030000) {
			Asset.LoadPrefab(root3D, "effect", "scene_bg_3");
		} else if (Fish.Game.roomId >= 280020000) {
			Asset.LoadPrefab(root3D, "effect", "scene_bg_2");
		} else {
			Asset.LoadPrefab(root3D, "effect", "scene_bg_1");
		}

		// Seats above 2 get the game view turned 180 degrees about z.
		if (Fish.Game.seatId > 2) {
			GameView.inst.transform.localEulerAngles = new Vector3(0, 0, 180);
		}
		Asset.LoadPrefab(rootUI, "ui_player", "player");
		Asset.LoadPrefab(rootUI, "ui_dock", "dock_game");

		view.AddComponent<ArenaView>();
		view.AddComponent<BenefitView>();
		view.AddComponent<MiniGameView>();
		view.AddComponent<LevelUpView>();
		view.AddComponent<GoldenPigView>();
		view.AddComponent<LedView>();
		view.AddComponent<PlayerGuide>();
		view.AddComponent<WingTip>();
		view.AddComponent<CertificationView>();
		view.AddComponent<GameUIForgeView>();
		view.AddComponent<NewbieRewardView>();
		view.AddComponent<BigMonsterView>();
		view.AddComponent<AchievementView>();
		UI.popTop.gameObject.AddComponent<BallinkoView>();
		view.AddComponent<AutoFireTipView>();
		Asset.LoadPrefab(view.transform, "ui_player", "player_tips");

		// Invoke finds these methods by name, so renaming them silently breaks the overlay removal
		// and the popup check.
		Invoke("DestroyLoading", 0.05f);
		Invoke("DelayShowPopUI", 0.5f);
	}

	void DelayShowPopUI() {
		// The three-day gift pops up only for a zero-exp player whose gift can show, is not yet
		// claimed, and who is not flagged as a newbie.
		if (Me.exp == 0 && ThreeDayGiftModel.inst.canShow && ThreeDayGiftModel.inst.isRewardGeted == false && Game.isNewbiePlayer == false)
		{
			UIPopup.Load("ui_lobby", "3day_gift");
		}
	}

	void DestroyLoading ()
	{
		// The null check and reset make a second call do nothing.
		if (loading != null) {
			UnityEngine.Object.Destroy(loading.gameObject);
			loading = null;
		}
	}


	private void SetGraphicQuality(object[] arr) {
		// Defaults to 1 (mid); values outside 0 to 2 match no case and leave the current settings
		// as they are.
		int quality_level = PlayerPrefs.GetInt("quality_level", 1);
		// The bloom camera may be absent, so both the object and its CameraBloom are null-checked
		// before toggling.
		GameObject obj = GameObject.Find("Camera_EffectBloom");
		switch (quality_level) {
		case 0://low
			if (obj != null) {
				CameraBloom comp = obj.GetComponent<CameraBloom>();
				if (comp != null) {
					comp.enabled = false;
				}
			}
			// Each level sets a Unity quality index one above itself plus a shader LOD cap: low 1
			// and 150, mid 2 and 300, high 3 and 300.
			QualitySettings.SetQualityLevel(1);
			Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
			Shader.globalMaximumLOD = 150;
			break;
		case 1://mid
			if (obj != null) {
				CameraBloom comp = obj.GetComponent<CameraBloom>();
				if (comp != null) {
					comp.enabled = true;
				}
			}
			QualitySettings.SetQualityLevel(2);
			Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
			Shader.globalMaximumLOD = 300;
			break;
		case 2://high
			if (obj != null) {
				CameraBloom comp = obj.GetComponent<CameraBloom>();
				if (comp != null) {
					comp.enabled = true;
				}
			}
			QualitySettings.SetQualityLevel(3);
			Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
			Shader.globalMaximumLOD = 300;
			break;
		}
	}

	private void SetFPSLevel(object[] arr) {
		// Defaults to 1, which gives 40 fps; 0 gives 30 and 2 gives 60, and any other value leaves
		// the target unchanged.
		int fps_level = PlayerPrefs.GetInt("fps_level", 1);
		switch (fps_level) {
		case 0: // 低
			Application.targetFrameRate = 30;
			break;
		case 1: // 中
			Application.targetFrameRate = 40;
			break;
		case 2: // 高
			Application.targetFrameRate = 60;
			break;
		}
	}

}

}
