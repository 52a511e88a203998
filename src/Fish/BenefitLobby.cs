/*
 * Lobby button for free gold. It counts down Benefit.inst.getAlmsLeftTime as mm:ss, then stops the
 * timer and bobs the button. It destroys itself once gold is above zero after either listened
 * event.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
	public class BenefitLobby : MonoBehaviour
	{
		public Text textTime;
		public Image goldImage;

		void Start()
		{
			if (Benefit.inst.getAlmsLeftTime > 0)
			{
				InvokeRepeating("CountDown", 0f, 1f);
			}
			else
			{
				textTime.gameObject.SetActive(false);
				gameObject.RunAction(GAction.RepeatForever(GAction.Sequence(GAction.MoveBy(0.5f, new Vector2(0f, 10f)), GAction.MoveBy(0.5f, new Vector2(0f, -10f)))));
			}
		}

		void OnEnable()
		{
			EventCenter.Listen("get_alms_success", GetBenefitSuccess);
			EventCenter.Listen("gold_info_change", GetBenefitSuccess);
		}

		void OnDisable()
		{
			EventCenter.Ignore("get_alms_success", GetBenefitSuccess);
			EventCenter.Ignore("gold_info_change", GetBenefitSuccess);
		}

		public void OnBtnGetBenefit()
		{
			NetSender.RequestSubsidyLobby();
		}

		void CountDown()
		{
			if (Benefit.inst.getAlmsLeftTime > 0)
			{
				// Minutes and seconds are zero-padded; for example, 125 seconds shows 02:05.
				textTime.text = string.Format("{0:D2}", Benefit.inst.getAlmsLeftTime / 60) + ":" + string.Format("{0:D2}", Benefit.inst.getAlmsLeftTime % 60);
				return;
			}
			textTime.gameObject.SetActive(false);
			CancelInvoke("CountDown");
			gameObject.RunAction(GAction.RepeatForever(GAction.Sequence(GAction.MoveBy(0.5f, new Vector2(0f, 10f)), GAction.MoveBy(0.5f, new Vector2(0f, -10f)))));
		}

		/// <summary>
		/// Both events share this handler, and the arguments are ignored. It acts only when the
		/// player's gold is above zero.
		/// </summary>
		void GetBenefitSuccess(params object[] arr)
		{
			if (HandlerPlayerProperty.inst.gold > 0)
			{
				CancelInvoke("CountDown");
				Destroy(gameObject);
			}
		}
	}
}
