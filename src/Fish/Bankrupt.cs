/*
 * Shows a bankrupt marker at each seat whose player has no gold left. Start places the four
 * markers in bps at the battery positions for relative seats 1 to 4 and marks players who are
 * already at or below zero. The event handlers then show or hide markers as players go bankrupt,
 * enter, leave or gain gold. Markers are indexed by relative seat minus one throughout.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
	public class Bankrupt : MonoBehaviour
	{
		public static Image bp1, bp2, bp3, bp4;
		public Image[] bps;

		void Start()
		{
			bps[0].transform.localPosition = Position.GetBatteryPositionUI(1);
			bps[1].transform.localPosition = Position.GetBatteryPositionUI(2);
			bps[2].transform.localPosition = Position.GetBatteryPositionUI(3);
			bps[3].transform.localPosition = Position.GetBatteryPositionUI(4);
			for (int i = 1; i <= 4; i++)
			{
				PlayerInfo player = Game.players.Get(i);
				if (player != null && player.gold <= 0)
				{
					bps[Position.GetRelativeSeat(player.seatId) - 1].gameObject.SetActive(true);
					bps[Position.GetRelativeSeat(player.seatId) - 1].transform.localScale = new Vector3(3f, 3f, 1f);
					// The marker starts at three times its size and steps through scales 1, 1.2,
					// 1, 1.1 and 1, which gives a landing bounce. The first arguments of the steps
					// add up to about 0.667.
					bps[Position.GetRelativeSeat(player.seatId) - 1].gameObject.RunAction(GAction.Sequence(GAction.ScaleTo(0.333333343f, 1f, 1f, 1f), GAction.ScaleTo(3f / 45f, 1.2f, 1.2f, 1f), GAction.ScaleTo(3f / 45f, 1f, 1f, 1f), GAction.ScaleTo(3f / 45f, 1.1f, 1.1f, 1f), GAction.ScaleTo(0.133333340f, 1f, 1f, 1f)));
				}
			}
		}

		void OnEnable()
		{
			EventCenter.Listen("bankrupt", OnEvtBankrupt);
			EventCenter.Listen("player_enter", OnEvtPlayerEnter);
			EventCenter.Listen("player_leave", OnEvtPlayerLeave);
			EventCenter.Listen("gold_info_change", OnEvtGoldChange);
		}

		void OnDisable()
		{
			EventCenter.Ignore("bankrupt", OnEvtBankrupt);
			EventCenter.Ignore("player_enter", OnEvtPlayerEnter);
			EventCenter.Ignore("player_leave", OnEvtPlayerLeave);
			EventCenter.Ignore("gold_info_change", OnEvtGoldChange);
		}

		/// <summary>
		/// arr[0] is an absolute seat id, which is converted to a relative seat before indexing.
		/// </summary>
		void OnEvtBankrupt(params object[] arr)
		{
			int seat = Position.GetRelativeSeat((int)arr[0]);
			bps[seat - 1].gameObject.SetActive(true);
			bps[seat - 1].transform.localScale = new Vector3(3f, 3f, 1f);
			bps[seat - 1].gameObject.RunAction(GAction.Sequence(GAction.ScaleTo(0.333333343f, 1f, 1f, 1f), GAction.ScaleTo(3f / 45f, 1.2f, 1.2f, 1f), GAction.ScaleTo(3f / 45f, 1f, 1f, 1f), GAction.ScaleTo(3f / 45f, 1.1f, 1.1f, 1f), GAction.ScaleTo(0.133333340f, 1f, 1f, 1f)));
		}

		void OnEvtPlayerEnter(params object[] arr)
		{
			PlayerInfo player = (PlayerInfo)arr[0];
			if (player.gold <= 0)
			{
				bps[Position.GetRelativeSeat(player.seatId) - 1].gameObject.SetActive(true);
			}
		}

		/// <summary>
		/// Entering shows a marker only when the player's gold is at or below zero, and leaving
		/// always hides the seat's marker.
		/// </summary>
		void OnEvtPlayerLeave(params object[] arr)
		{
			int userId = (int)arr[0];
			int seatId = (int)arr[1];
			bps[Position.GetRelativeSeat(seatId) - 1].gameObject.SetActive(false);
		}

		/// <summary>
		/// For the local player the check uses Me.HandlerGetGold() and Game.seatId, and for others
		/// it uses player.gold. This handler only hides markers and never shows them.
		/// </summary>
		void OnEvtGoldChange(params object[] arr)
		{
			long userId = (long)arr[0];
			long gold = (long)arr[1];
			PlayerInfo player = Game.players.Get(userId);
			if (player.userId == Me.userId && Me.HandlerGetGold() > 0)
			{
				bps[Position.GetRelativeSeat(Game.seatId) - 1].gameObject.SetActive(false);
			}
			else if (player.gold > 0 && player.userId != Me.userId)
			{
				bps[Position.GetRelativeSeat(player.seatId) - 1].gameObject.SetActive(false);
			}
		}
	}
}
