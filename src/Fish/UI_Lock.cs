/*
 * Lock skill button that binds UI_Skill to skill 5101 and item 3101. Lock and fury state events
 * for the local seat start a shared cooldown, extended by three seconds when Wing.inst.prolong is
 * set. Only the lock start deducts the diamond price or one item, and auto-lock requests go
 * through the normal OnClick checks.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
public class UI_Lock : UI_Skill
{
	void OnEnable()
	{
		skillId = 5101;
		itemID = 3101;
		Init();

		EventCenter.Listen("set_lock_stat", OnEventSetLock);
		EventCenter.Listen("set_fury_stat", OnEventSetFury);
		EventCenter.Listen("item_info_chg", OnEventCountChange);
		EventCenter.Listen("on_start_auto_lock", OnEventAutoLock);
	}

	void OnDisable()
	{
		EventCenter.Ignore("set_lock_stat", OnEventSetLock);
		EventCenter.Ignore("set_fury_stat", OnEventSetFury);
		EventCenter.Ignore("item_info_chg", OnEventCountChange);
		EventCenter.Ignore("on_start_auto_lock", OnEventAutoLock);
	}


	private void OnEventSetLock(params object[] arr)
	{
		int seatId = (int)arr[0];
		// Index 2 is read before the seat check, so every set_lock_stat event needs at least three
		// arguments.
		bool isUseDiamond = (bool)arr[2];
		if(seatId == Game.seatId)
		{
			bool startLock = (bool)arr[1];
			if(startLock)
			{
				if(isUseDiamond)
				{
					HandlerPlayerProperty.inst.SubtractDiamond(Config.GetItem(itemID).price);
				}
				else
				{
					HandlerPlayerProperty.inst.SubtractItem(3101, 1);
				}
				// The deduction runs first, so the count refresh inside StartCD runs after it;
				// e.g. with prolong on the cooldown is 18 + 3 = 21 seconds.
				StartCD(18 + (Wing.inst.prolong ? 3 : 0));

				if(Wing.inst.prolong)
				{
					WingTip.Inst.Show(WingTip.Types.proLong);
				}

				if((AutoFire.inst.isAutoFury || AutoFire.inst.isAutoLock) && effectGo)
				{
					effectGo.SetActive(true);
				}
			}
			else
			{
				// While fury is still active, the shared cooldown and the effect stay on.
				if(!Game.play.isSkillFury)
				{
					StopCD();
					effectGo.SetActive(false);
				}
					
			}
		}
	}


	private void OnEventSetFury(params object[] arr)
	{
		int seatId = (int)arr[0];
		if(seatId == Game.seatId)
		{
			bool startFury = (bool)arr[1];
			if(startFury)
			{
				StartCD(18 + (Wing.inst.prolong ? 3 : 0));

				if((AutoFire.inst.isAutoFury || AutoFire.inst.isAutoLock) && effectGo)
				{
					effectGo.SetActive(true);
				}
			}
			else
			{
				if(!Game.play.isSkillFury)
				{
					StopCD();
					effectGo.SetActive(false);
				}
			}
		}
	}
		
}

}
