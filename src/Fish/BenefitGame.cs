/*
 * Places a free-gold prompt 150 units above the local player's fire position and sets its text
 * from Benefit.bankRuptType. In WAITING it updates a countdown every second until
 * Benefit.inst.getAlmsLeftTime reaches zero. It then switches to the same claimable look as
 * RECEIVED, with the gold icon bobbing 10 units up and down.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
	public class BenefitGame : MonoBehaviour
	{
		public TextMeshProUGUI textTime;
		public TextMeshProUGUI tip;
		public Image gold;
		public long endTick;

		void Start()
		{
			Vector2 pos = Position.GetFirePositionUI(Position.GetRelativeSeat(Game.seatId));
			transform.localPosition = new Vector3(pos.x, pos.y + 150f, 0f);
			if (Benefit.bankRuptType == Benefit.BankRuptType.BRPT_INVALID)
			{
				textTime.gameObject.SetActive(false);
				tip.text = Config.Str("string_mianfeijinbiyilingwan");
			}
			else if (Benefit.bankRuptType == Benefit.BankRuptType.WAITING)
			{
				textTime.gameObject.SetActive(true);
				tip.text = Config.Str("string_lingqumianfeijinbidaojishi");
				// A delay of 0 fills in the countdown at once instead of after one second.
				InvokeRepeating("CountDown", 0f, 1f);
			}
			else if (Benefit.bankRuptType == Benefit.BankRuptType.RECEIVED)
			{
				textTime.gameObject.SetActive(false);
				tip.text = Config.Str("string_dianjilingqumianfeijinbi");
				gold.gameObject.RunAction(GAction.RepeatForever(GAction.Sequence(GAction.MoveBy(0.5f, new Vector2(0f, 10f)), GAction.MoveBy(0.5f, new Vector2(0f, -10f)))));
			}
		}

		void CountDown()
		{
			if (Benefit.inst.getAlmsLeftTime > 0)
			{
				textTime.text = Utils.FormatTime(Benefit.inst.getAlmsLeftTime);
			}
			else
			{
				textTime.gameObject.SetActive(false);
				CancelInvoke("CountDown");
				tip.text = Config.Str("string_dianjilingqumianfeijinbi");
				gold.gameObject.RunAction(GAction.RepeatForever(GAction.Sequence(GAction.MoveBy(0.5f, new Vector2(0f, 10f)), GAction.MoveBy(0.5f, new Vector2(0f, -10f)))));
			}
		}

		/// <summary>
		/// While time remains, the button opens the gift shop and reports to BI. Otherwise it
		/// requests the subsidy.
		/// </summary>
		public void OnBtnReceive()
		{
			if (Benefit.inst.getAlmsLeftTime > 0)
			{
				Shop.ShowWindow("gift");
				BI.Inst.ReportBi(120076);
			}
			else
			{
				NetSender.RequestSubsidyGame();
			}
		}
	}
}
