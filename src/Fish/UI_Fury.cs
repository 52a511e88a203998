/*
 * Fury skill button built on UI_Skill. Turning fury on for the local seat charges diamonds or one
 * item and starts an 18-second cooldown, or 21 with the wing prolong bonus. It can show the
 * auto-fury effect and wing tips. Turning fury off stops the cooldown and hides the effect. The
 * icon variant, also stored as Me.furyLevel, depends on the wing fury bonus and VIP level, and is
 * refreshed on VIP changes.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Fish
{
	public class UI_Fury : UI_Skill
	{
        public Image iconImage;

        #region 事件

        private void OnEnable()
        {
            skillId = 5104;
            itemID = 3104;
            Init();
            SetIcon();

            EventCenter.Listen("set_fury_stat", OnEventSetFury);
            EventCenter.Listen("evt_vip_info_change", SetIcon);
            EventCenter.Listen("item_info_chg", OnEventCountChange);
            EventCenter.Listen("on_start_auto_fury", OnEventAutoFury);

        }

        private void OnDisable()
        {
            EventCenter.Ignore("set_fury_stat", OnEventSetFury);
            EventCenter.Ignore("evt_vip_info_change", SetIcon);
            EventCenter.Ignore("item_info_chg", OnEventCountChange);
            EventCenter.Ignore("on_start_auto_fury", OnEventAutoFury);
        }

        private void OnEventSetFury(params object[] arr)
        {
            int seatId = (int)arr[0];
            bool active = (bool)arr[1];
            bool notUseProp = (bool)arr[2];

            if (seatId == Game.seatId)
            {
                // arr[1] true means fury started and false means it ended; arr[2] true means it
                // was paid in diamonds, not from the bag.
                if (active)
                {
                    if (notUseProp)
                    {
                        // 没使用背包道具,只扣钻
                        HandlerPlayerProperty.inst.SubtractDiamond(Config.GetItem(itemID).price);

                    }
                    else
                    {
                        HandlerPlayerProperty.inst.SubtractItem(3104, 1);
                    }

                    StartCD(18 + (Wing.inst.prolong ? 3 : 0));
                    
                    // The effect shows only while auto-fury is on; the null check allows the
                    // effect object to be absent here.
                    if (AutoFire.inst.isAutoFury && effectGo)
                    {
                        effectGo.SetActive(true);
                    }

                    if (Wing.inst.furyUp)
                    {
                        WingTip.Inst.Show(WingTip.Types.furyUp);
                    }

                    if (Wing.inst.prolong)
                    {
                        WingTip.Inst.Show(WingTip.Types.proLong);
                    }
                }
                else
                {
                    StopCD();
                    effectGo.SetActive(false);
                }
            }
        }


        public override void OnClick()
        {
            // With none in the bag, players below VIP 3 get a message and the base click is
            // skipped; VIP 3 and above go on to the base click.
            if (count == 0 && Me.vipLevel < 3)
            {
                MessageBox.Inst.Show(Config.Str("string_xuyaoVIP3cainenggoumaikuangbaojinengo"));
                return;
            }

            base.OnClick();
        }

        /// <summary>
        /// Has an event signature so it can handle "evt_vip_info_change" directly, and ignores its
        /// arguments.
        /// </summary>
        private void SetIcon(params object[] arr)
        {
            // Index runs from 1 to 3: +1 for the wing fury bonus and +1 for VIP 5 or more, e.g.
            // both give "icon_fury3" and furyLevel 3.
            int index = 1; //默认 //狂暴
            if (Wing.inst.furyUp)
            {
                index += 1;
            }
            if (Me.vipLevel >= 5)
            {
                index += 1;
            }
            
            iconImage.sprite = Asset.LoadSprite("atlas_icon", "icon_fury" + index);
            Me.furyLevel = index;
        }

        #endregion
    }
}
