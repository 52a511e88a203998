/*
 * Reward popup for the pro round. Start shows one or two item rewards according to
 * Ballinko.inst.isRewardA and isRewardB, along with the chip total for the current mode. It
 * registers each amount with HandlerPlayerProperty after a 0.2-second delay. When remain_buy_count
 * is positive, it also notifies the server. The OK button raises show_paid_effect, which
 * BallinkoProMain handles, and then removes this popup.
 */
using Fish;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class BallinkoProReward : MonoBehaviour
    {
        public Text text;

        public GameObject re1;
        public GameObject re2;
        public GameObject re3;

        public Image reward1;
        public Image reward2;
        public Image reward3;
        public Text num1;
        public Text num2;
        public Text num3;

        public void Start()
        {
            Audio.PlayEffect("reward");
            // With both rewards, the first two slots are used; with only one, it goes in the
            // single third slot. Only the first item of each list is shown.
            if (Ballinko.inst.isRewardA && Ballinko.inst.isRewardB)
            {
                re1.gameObject.SetActive(true);
                SetReward(reward1, Ballinko.inst.itemListA[0], num1);
                re2.gameObject.SetActive(true);
                SetReward(reward2, Ballinko.inst.itemListB[0], num2);
            }
            else if (Ballinko.inst.isRewardA)
            {
                re3.gameObject.SetActive(true);
                SetReward(reward3, Ballinko.inst.itemListA[0], num3);
            }
            else if (Ballinko.inst.isRewardB)
            {
                re3.gameObject.SetActive(true);
                SetReward(reward3, Ballinko.inst.itemListB[0], num3);
            }
            if (Ballinko.inst.remain_buy_count > 0) //提前反馈免费次数
            {
                NetSender.SendBallInkoHeatProNoFree(Ballinko.inst.proProductId);
            }
            if (Ballinko.inst.ballinkoType == Ballinko.BallinkoType.Pro)
            {
                text.text = Utils.GetGainNumberString(Ballinko.inst.chipNumPro);
                // The chip amount is registered as item 101, the same id SetReward shows as gold;
                // the cast to int truncates any fraction.
                HandlerPlayerProperty.inst.RegisterPropertyEvent(0.2f, (int)Ballinko.inst.chipNumPro, 101);
            }
            else
            {
                text.text = Utils.GetGainNumberString(Ballinko.inst.chipNum);
                HandlerPlayerProperty.inst.RegisterPropertyEvent(0.2f, (int)Ballinko.inst.chipNum, 101);
            }
        }

        public void OnBtnOK()
        {
            EventCenter.Trigger("evt_ballinko_show_paid_effect");
            Destroy(gameObject);
        }

        /// <summary>
        /// Shows the item count, registers it as a property event, and picks the icon: ids 101 and
        /// 102 use fixed gold and diamond sprites, and any other id takes its icon name from
        /// Config.
        /// </summary>
        public void SetReward(Image img, MsgCommonItem item, Text lab)
        {
            lab.text = item.itemCount.ToString();
            HandlerPlayerProperty.inst.RegisterPropertyEvent(0.2f, (int)item.itemCount, item.itemId);
            switch (item.itemId)
            {
                case 101:
                    img.sprite = Asset.LoadSprite("atlas_icon", "icon_gold4");
                    break;
                case 102:
                    img.sprite = Asset.LoadSprite("atlas_icon", "icon_diamond4");
                    break;
                default:
                    img.sprite = Asset.LoadSprite("atlas_icon", Config.GetItemIcon(item.itemId));
                    break;
            }
        }
    }

}
