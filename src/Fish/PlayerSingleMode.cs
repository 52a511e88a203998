/*
 * Manages one seat's UI in single mode and listens to player, screen and battery events while
 * enabled. When the player for its seatId enters, it builds the battery and a property panel and
 * removes the waiting panel. When that seat's player leaves, it destroys every child, shows the
 * waiting panel and resets the seat's bullets. OnShowMyBattery reveals a battery that was hidden
 * during early tutorial steps.
 */
using UnityEngine;

namespace Fish
{
	public class PlayerSingleMode : MonoBehaviour
	{
		public int seatId;

		private GameObject wattingPanelGo;
		private PlayerBattery battery;

		/// <summary>
		/// Each listener wraps the same method on this instance, so Ignore in OnDisable can match
		/// and remove it.
		/// </summary>
		private void OnEnable()
		{
			EventCenter.Listen("player_enter", new System.Action<object[]>(this.OnEventPlayerEnter));
			EventCenter.Listen("player_leave", new System.Action<object[]>(this.OnEventPlayerLeave));
			EventCenter.Listen("screen_size_changed", new System.Action<object[]>(this.OnScreenSizeChanged));
			EventCenter.Listen("evt_on_show_my_battery", new System.Action<object[]>(this.OnShowMyBattery));
		}

		private void OnDisable()
		{
			EventCenter.Ignore("player_enter", new System.Action<object[]>(this.OnEventPlayerEnter));
			EventCenter.Ignore("player_leave", new System.Action<object[]>(this.OnEventPlayerLeave));
			EventCenter.Ignore("screen_size_changed", new System.Action<object[]>(this.OnScreenSizeChanged));
			EventCenter.Ignore("evt_on_show_my_battery", new System.Action<object[]>(this.OnShowMyBattery));
		}

		private void Start()
		{
		}

		/// <summary>
		/// arr[0] must be the PlayerInfo of the player who entered.
		/// </summary>
		private void OnEventPlayerEnter(params object[] arr)
		{
			PlayerInfo playerInfo = (PlayerInfo)arr[0];
			if (playerInfo.seatId == this.seatId)
			{
				this.battery = Asset.LoadPrefab<PlayerBattery>(base.transform, "ui_player", "player_battery");
				this.battery.Init(playerInfo);
				// Before tutorial step 20010 the battery stays hidden until evt_on_show_my_battery
				// arrives with 1.
				if (GuideManager.inst.guideStepId < 20010)
				{
					this.battery.gameObject.SetActive(false);
				}
				// In the arena, other players get the arena property panel, and the local player
				// gets the standard one.
				if (Arena.inArena && playerInfo.userId != Me.userId)
				{
					ArenaPlayerProperties arenaPlayerProperties = Asset.LoadPrefab<ArenaPlayerProperties>(base.transform, "ui_arena", "arena_property");
					arenaPlayerProperties.Init(playerInfo);
				}
				else
				{
					PlayerProperties playerProperties = Asset.LoadPrefab<PlayerProperties>(base.transform, "ui_player", "player_property");
					playerProperties.Init(playerInfo);
				}
				if (this.wattingPanelGo != null)
				{
					UnityEngine.Object.Destroy(this.wattingPanelGo);
				}
			}
		}

		/// <summary>
		/// The seat comes from arr[1]; arr[0] is not read here.
		/// </summary>
		private void OnEventPlayerLeave(params object[] arr)
		{
			int num = (int)arr[1];
			if (num == this.seatId)
			{
				// Destroys every child, including the battery and property panels, before the
				// waiting panel is loaded.
				for (int i = base.transform.childCount - 1; i >= 0; i--)
				{
					UnityEngine.Object.Destroy(base.transform.GetChild(i).gameObject);
				}
				this.InitWaitingPanel();
				Game.bulletManager.Reset(num);
			}
		}

		private void InitWaitingPanel()
		{
			wattingPanelGo = Asset.LoadPrefab(base.transform, "ui_player", "player_waitting_panel");
			OnScreenSizeChanged();
		}

		/// <summary>
		/// Runs from InitWaitingPanel with no arguments and on screen_size_changed. Positioning is
		/// skipped until a waiting panel exists.
		/// </summary>
		private void OnScreenSizeChanged(params object[] args)
		{
			int relativeSeat = Position.GetRelativeSeat(this.seatId);
			Vector2 waittiongPanelPositionUi = Position.GetWaittiongPanelPositionUI(relativeSeat);
			Debug.LogWarningFormat("wattingPanelGo seat={0}, x={1}, y={2}", relativeSeat, waittiongPanelPositionUi.x, waittiongPanelPositionUi.y);
			if (this.wattingPanelGo)
			{
				this.wattingPanelGo.transform.localPosition = Position.GetWaittiongPanelPositionUI(relativeSeat);
			}
		}

		/// <summary>
		/// Only the value 1 shows the battery. The highlight effect is destroyed after 2 seconds.
		/// </summary>
		private void OnShowMyBattery(params object[] args)
		{
			int num = (int)args[0];
			if (battery && num == 1)
			{
				battery.gameObject.SetActive(true);
				GameObject gameObject = Asset.LoadPrefab(battery.transform, "ui_effect", "ui_paotai_guiwei01");
				UnityEngine.Object.Destroy(gameObject, 2f);
			}
		}
	}
}
