/*
 * Freeze skill button built on UI_Skill with fixed skill and item ids. When the local seat
 * freezes, it charges either the item's diamond price or one item from the bag, then starts a
 * 10-second cooldown. The cooldown gets 3 more seconds, plus a tip, when the wing prolong bonus is
 * active. An unfreeze event stops the cooldown.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Fish
{
	public class UI_Freeze : UI_Skill
    {
        #region 事件

        private void OnEnable()
        {
            // The ids are set before Init so the base setup uses them.
            skillId = 5102;
            itemID = 3102;
            Init();
            
            EventCenter.Listen("evt_freeze", OnEventFreeze);
            EventCenter.Listen("evt_unfreeze", OnEventUnfreeze);
            EventCenter.Listen("item_info_chg", OnEventCountChange);
        }

        private void OnDisable()
        {
            EventCenter.Ignore("evt_freeze", OnEventFreeze);
            EventCenter.Ignore("evt_unfreeze", OnEventUnfreeze);
            EventCenter.Ignore("item_info_chg", OnEventCountChange);
        }

        public void OnEventFreeze(params object[] arr)
        {
            int seatId = (int)arr[0];
            // Only written to the log; the cooldown length comes from the constant below instead.
            double freezeDuration = (double)arr[1];
            bool notUseProp = (bool)arr[2];
            if (seatId == Game.seatId)
            {
                Debug.LogWarning("Start freeze CD " + freezeDuration);
                if (notUseProp)
                {
                    // 没使用背包道具,只扣钻
                    HandlerPlayerProperty.inst.SubtractDiamond(Config.GetItem(itemID).price);
                }
                else
                {
                    HandlerPlayerProperty.inst.SubtractItem(itemID, 1);
                }
                // 10 seconds, or 13 with the wing prolong bonus.
                StartCD(10 + (Wing.inst.prolong ? 3 : 0));
                if (Wing.inst.prolong)
                {
                    WingTip.Inst.Show(WingTip.Types.proLong);
                }
            }
        }

        public void OnEventUnfreeze(params object[] arr)
        {
            // Reads no arguments, so any unfreeze event stops the cooldown.
            StopCD();
        }

        #endregion
    }
}
