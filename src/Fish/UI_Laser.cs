/*
 * Laser skill button built on UI_Skill. Its skill and item ids are not set here, unlike the freeze
 * and fury buttons. Any of skills 5106 to 5109 starting on the local seat fills the mask. An item
 * is deducted only when the skill matches this button's own skill. Firing any of them starts an
 * 18-second cooldown.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Fish
{
	public class UI_Laser : UI_Skill
    {
        #region 事件

        private void OnEnable()
        {
            Init();
            EventCenter.Listen("laser_begin", OnEventLaserBegin);
            EventCenter.Listen("laser_fire", OnEventLaserFire);
            EventCenter.Listen("item_info_chg", OnEventCountChange);
        }

        private void OnDisable()
        {
            EventCenter.Ignore("laser_begin", OnEventLaserBegin);
            EventCenter.Ignore("laser_fire", OnEventLaserFire);
            EventCenter.Ignore("item_info_chg", OnEventCountChange);
        }

        public void OnEventLaserBegin(params object[] arr)
        {
            int seatId = (int)arr[0];
            if (seatId != Game.seatId)
            {
                return;
            }
            int skillId = (int)arr[1];
            if (skillId != 5106 && skillId != 5107 && skillId != 5108 && skillId != 5109)
            {
                return;
            }
            // The mask fills for all four laser skills, so every laser button looks busy while any
            // laser is active.
            maskImage.fillAmount = 1.0f;

            if (skillId == this.skillId)
            {
                HandlerPlayerProperty.inst.SubtractItem(itemID, 1);
            }
        }

        public void OnEventLaserFire(params object[] arr)
        {
            int seatId = (int)arr[0];
            if (seatId != Game.seatId)
            {
                return;
            }
            // The skill id is in arr[2] here, not arr[1] as in the begin event.
            int skillId = (int)arr[2];
            if (skillId != 5106 && skillId != 5107 && skillId != 5108 && skillId != 5109)
            {
                return;
            }

            StartCD(18);
        }

        public override void OnClick()
        {
            if (count == 0)
            {
                // The message key ends in itemID minus 3105, e.g. item 3106 gives
                // "string_meiyoujiguang1".
                string str = Config.Str("string_meiyoujiguang" + (itemID - 3105));
                MessageBox.Inst.Show(str);
                return;
            }

            base.OnClick();
        }

        #endregion
    }
}
