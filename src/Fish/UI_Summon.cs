/*
 * Summon skill button for skill 5103 and item 3103. A summon event for the local seat starts a
 * two-second cooldown and deducts the item price in diamonds or one item. Clicks are refused while
 * Game.play.frozenBgnTime is above zero.
 */
using UnityEngine;


namespace Fish
{
public class UI_Summon : UI_Skill
{
	void OnEnable()
	{
		skillId = 5103;
		itemID = 3103;
		Init();

		EventCenter.Listen("skill_summon", OnEventSummon);
		EventCenter.Listen("item_info_chg", OnEventCountChange);
	}

	void OnDisable()
	{
		EventCenter.Ignore("skill_summon", OnEventSummon);
		EventCenter.Ignore("item_info_chg", OnEventCountChange);
	}

	public void OnEventSummon(params object[] arr)
	{
		int seatId = (int)arr[0];
		// Index 2 is read before the seat check, so each skill_summon event needs three arguments.
		bool isUseDiamond = (bool)arr[2];
		if(seatId == Game.seatId)
		{
			StartCD(2f);
			if(isUseDiamond)
			{
				HandlerPlayerProperty.inst.SubtractDiamond(Config.GetItem(itemID).price);
			}
			else
			{
				HandlerPlayerProperty.inst.SubtractItem(3103, 1);
			}
		}
	}

	public override void OnClick()
	{
		if(Game.play.frozenBgnTime > 0)
		{
			string str = Config.Str("string_qingbingdongjieshuzaishiyongba");
			MessageTip2.Inst.Show(str, MessageTip2.MessageTypes.skill);
			return;
		}

		base.OnClick();
	}
}

}
