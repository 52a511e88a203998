/*
 * Handles bomb events for skill id 5110 and shares the nbomb_begin and nbomb_fire events with
 * UI_SuperNbomb. Any 5110 or 5111 begin for the local seat fills the mask, only 5110 charges 200
 * diamonds or one item, and the fire event starts an 18-second cooldown.
 */
using UnityEngine;

namespace Fish
{
public class UI_Nbomb : UI_Skill
{
	void OnEnable()
	{
		Init();

		EventCenter.Listen("nbomb_begin", OnEventNbombBegin);
		EventCenter.Listen("nbomb_fire", OnEventNbombFire);
		EventCenter.Listen("item_info_chg", OnEventCountChange);
	}

	void OnDisable()
	{
		EventCenter.Ignore("nbomb_begin", OnEventNbombBegin);
		EventCenter.Ignore("nbomb_fire", OnEventNbombFire);
		EventCenter.Ignore("item_info_chg", OnEventCountChange);
	}



	public void OnEventNbombBegin(params object[] arr)
	{
		int seatId = (int)arr[0];
		// Index 3 is read before the seat check, so each nbomb_begin event needs at least four
		// arguments.
		bool isUseDiamond = (bool)arr[3];
		if(seatId != Game.seatId)
		{
			return;
		}


		int skillId = (int)arr[1];

		if(skillId != 5110 && skillId != 5111)
		{
			return;
		}



		if(maskImage != null)
		{
			maskImage.fillAmount = 1;
		}

		if(skillId == 5110)
		{
			if(isUseDiamond)
			{
				HandlerPlayerProperty.inst.SubtractDiamond(200);
			}
			else
			{
				HandlerPlayerProperty.inst.SubtractItem(itemID, 1);
			}
		}
	}

	public void OnEventNbombFire(params object[] arr)
	{
		int seatId = (int)arr[0];
		if(seatId != Game.seatId)
		{
			return;
		}

		StartCD(18f);
	}


	public override void OnClick()
	{
		// With no items, the diamond purchase is refused below VIP level 2 before the base checks
		// run.
		if(count == 0 && Me.vipLevel < 2)
		{
			MessageBox.Inst.Show(Config.Str("string_xuyaoVIP2cainenggoumaihedanjinengo"));
			return;
		}

		base.OnClick();
	}
}

}
