/*
 * Entry button for the magic box activity. A click requests the activity info and raises
 * "MAGIC_CLICK_OPEN". When the reward list arrives, it syncs the "activity" resource group and
 * then opens and initialises the magic box popup. A UI refresh asks for the info again, and
 * "MAGIC_FINISH" hides the button.
 */
using UnityEngine;

namespace Fish {
public class MagicBoxButton : MonoBehaviour {
	void OnEnable() {
		EventCenter.Listen("MAGIC_REWARDS_LIST", OnRecieveRewardListInfo);
		EventCenter.Listen("MAGIC_UI_REFRESH", UpdateMagicBaseInfo);
		EventCenter.Listen("MAGIC_FINISH", FinshActivityCloseBtn);
	}

	void OnDisable() {
		EventCenter.Ignore("MAGIC_REWARDS_LIST", OnRecieveRewardListInfo);
		EventCenter.Ignore("MAGIC_UI_REFRESH", UpdateMagicBaseInfo);
		EventCenter.Ignore("MAGIC_FINISH", FinshActivityCloseBtn);
	}

	void UpdateMagicBaseInfo(params object[] arr)
    {
		NetSender.RequestMagicInfo();
	}

	void OnRecieveRewardListInfo(params object[] arr) {
		Res.SyncGroups(p => { }, success => {
			if (success) {
				GameObject ui = UIPopup.Load("ui_activity_magic_box", "activity_magicbox");
				// Load can return nothing. In that case the popup is not initialised.
				if (ui) {
					ui.GetComponent<ActivityMagicBox>().InitMaigc();
				}
			}
		},
		"activity");

	}

    void FinshActivityCloseBtn(params object[] arr) {
		// Once hidden, OnDisable runs and drops all three listeners, so later events do not reach
		// this button.
		gameObject.SetActive(false);
	}

	public void OnBtnClick() {
		NetSender.RequestMagicInfo();
		EventCenter.Trigger("MAGIC_CLICK_OPEN");
	}
}
}
