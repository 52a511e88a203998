using UnityEngine;

namespace Fish
{
	public class BenefitViewLobby : MonoBehaviour
	{
		private BenefitLobby benefitLobby;

		void Start()
		{
			// The panel opens on start only when the player is bankrupt and the type is not None.
			if (Benefit.isBankrupt && Benefit.bankRuptType != Benefit.BankRuptType.None)
			{
				benefitLobby = Asset.LoadPrefab<BenefitLobby>(transform, "ui_lobby", "benefit_lobby");
			}
		}

		void OnEnable()
		{
			EventCenter.Listen("show_alms", OnEvtShowBenefit);
			EventCenter.Listen("gold_info_change", OnEvtGoldChange);
			EventCenter.Listen("get_alms_success", OnEvtGetBenefitSuccess);
		}

		void OnDisable()
		{
			EventCenter.Ignore("show_alms", OnEvtShowBenefit);
			EventCenter.Ignore("gold_info_change", OnEvtGoldChange);
			EventCenter.Ignore("get_alms_success", OnEvtGetBenefitSuccess);
		}

		void OnEvtShowBenefit(params object[] arr)
		{
			// Bankrupt with type None suppresses the panel. The null check below keeps a second
			// copy from loading.
			if (Benefit.isBankrupt && Benefit.bankRuptType == Benefit.BankRuptType.None)
			{
				return;
			}

			if (benefitLobby == null)
			{
				benefitLobby = Asset.LoadPrefab<BenefitLobby>(transform, "ui_lobby", "benefit_lobby");
			}
		}

		void OnEvtGoldChange(params object[] arr)
		{
			long playerId = (long)arr[0];
			long gold = (long)arr[1];
			if (playerId == Me.userId) {
				// The panel closes only while still bankrupt and once gold is above zero.
				if (benefitLobby != null && Benefit.isBankrupt)
				{
					if (HandlerPlayerProperty.inst.gold > 0)
					{
						GameObject.Destroy(benefitLobby.gameObject);
						benefitLobby = null;
					}
				}
			}
		}

		//Notification: alms获得
		void OnEvtGetBenefitSuccess(params object[] arr)
		{
			int playerId = (int)arr[0];
            if (playerId == Me.userId && benefitLobby != null)
            {
				GameObject.Destroy(benefitLobby.gameObject);
				benefitLobby = null;
            }
		}
	}
}
