/*
 * Shows the bankruptcy relief UI: Start always loads the bankrupt prefab, and adds the
 * benefit_game panel only when Benefit.isBankrupt is set. Later events reopen or remove that
 * panel. benefitGame holds the shared panel reference and is cleared when the panel is removed,
 * which happens once the local player's gold goes above zero or after they collect relief.
 */
using UnityEngine;

namespace Fish
{
	public class BenefitView : MonoBehaviour
	{
		private BenefitGame benefitGame;

		void Start()
		{
			if (Benefit.isBankrupt)
			{
				benefitGame = Asset.LoadPrefab<BenefitGame>(transform, "ui_game", "benefit_game");
			}
			Asset.LoadPrefab<Bankrupt>(transform, "ui_game", "bankrupt");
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
			benefitGame = Asset.LoadPrefab<BenefitGame>(transform, "ui_game", "benefit_game");
		}

        void OnEvtGoldChange(params object[] arr)
		{
			long playerId = (long)arr[0];
			long gold = (long)arr[1];
			// Acts only for the local player, and reads the stored gold rather than the gold value
			// carried in the event.
			if (playerId == Me.userId && benefitGame != null)
			{
				if (HandlerPlayerProperty.inst.gold > 0)
				{
					GameObject.Destroy(benefitGame.gameObject);
					benefitGame = null;
				}
			}
		}

		//Notification: alms获得
		void OnEvtGetBenefitSuccess(params object[] arr)
		{
			int playerId = (int)arr[0];
			int gold = (int)arr[1];

			//金币粒子
			GameObject goAni = Asset.LoadPrefab(transform, "effect", "e_jinbi_03");
			// If the effect fails to load, the handler returns here, so neither the gold
			// registration nor the panel removal below runs.
			if (goAni == null)
			{
				return;
			}
			goAni.transform.localPosition = Position.GetBatteryPositionUI(Position.GetRelativeSeat(Game.seatId));
			Audio.PlayEffect("effect_goldfountain");
			
			GameObject.Destroy(goAni, 3.5f);

			if (playerId == Me.userId) {
				HandlerPlayerProperty.inst.RegisterPropertyEvent(3.0f, gold, HandlerPlayerProperty.PropertyType.GET_BY_BENEFIT);
			}

			if (benefitGame != null  && playerId == Me.userId)
			{
				GameObject.Destroy(benefitGame.gameObject);
				benefitGame = null;
			}
		}
	}
}
