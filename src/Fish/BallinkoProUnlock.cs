/*
 * Purchase prompt for the pro round. Awake clears the reconnect flag; in Pro mode it fills in the
 * price, the reward icons, the ball hit displays and the tip sprites, while other modes set only
 * the price. OnBtnOK marks a reconnect as expected, then either opens the store or asks the player
 * to confirm spending. It then counts the purchase and raises evt_ballinko_pro_start. OnBtnCancel
 * asks for confirmation before closing the whole ballinko popup.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class BallinkoProUnlock : MonoBehaviour
    {
        public Image reward1;
        public Image reward2;
        public Text price;

        public BallinkoBall1Unclock ballinkoBall1;
        public BallinkoBall2Unclock ballinkoBall2;
        public BallinkoBall3Unclock ballinkoBall3;
        public Image tip1;
        public Image tip2;
        public Image tip3;
        public void Awake()
        {
            Ballinko.inst.isSocketReconnect = false;
            if (Ballinko.inst.ballinkoType == Ballinko.BallinkoType.Pro)
            {
                price.text = Ballinko.inst.proPrice.ToString();
                SetReward(reward1, Ballinko.inst.rewardA);
                SetReward(reward2, Ballinko.inst.rewardB);

                ballinkoBall1.ShowPro(Ballinko.inst.ballAHit);
                ballinkoBall2.ShowPro(Ballinko.inst.ballBHit);
                ballinkoBall3.ShowPro(Ballinko.inst.ballCHit);

                // A hit count at or above its maximum shows the refresh sprite; below it shows the
                // preservation sprite. The B tip follows the same rule.
                if (Ballinko.inst.lastAHit >= Ballinko.inst.ballAMaxHit)
                {
                    tip1.sprite = Asset.LoadSprite("atlas_ballinko_heat", "ballinko_refresh");
                }
                else
                {
                    tip1.sprite = Asset.LoadSprite("atlas_ballinko_heat", "ballinko_preservation");
                }

                if (Ballinko.inst.lastBHit >= Ballinko.inst.ballBMaxHit)
                {
                    tip2.sprite = Asset.LoadSprite("atlas_ballinko_heat", "ballinko_refresh");
                }
                else
                {
                    tip2.sprite = Asset.LoadSprite("atlas_ballinko_heat", "ballinko_preservation");
                }

                // The third tip changes only after an earlier purchase in this popup's lifetime;
                // otherwise it keeps the prefab's sprite.
                if (Ballinko.inst.buyCount > 0)
                {
                    tip3.sprite = Asset.LoadSprite("atlas_ballinko_heat", "ballinko_preservation");
                    tip3.SetNativeSize();
                }
            }
            else
            {
                price.text = Ballinko.inst.proPrice.ToString();
            }
        }

        public void OnBtnOK()
        {
            // The flag is set before buying so that BallinkoProMain.Start loads its tip right away
            // when it sees it.
            Ballinko.inst.isSocketReconnect = true;
            // When the player's conch is below the price, the purchase goes through the store;
            // otherwise a confirmation dialog opens, and only its confirm callback sends the
            // order.
            if (HandlerPlayerProperty.inst.conch < Ballinko.inst.proPrice)
            {
                StoreEx.inst.Buy(Ballinko.inst.proProductId, "", "幸运弹球", Ballinko.inst.proPrice);
            }
            else
            {
                MessageBox.Inst.Show(() =>
                {
                    NetSender.OrderTransaction(Ballinko.inst.proProductId);
                }, null, string.Format(Config.Str("string_xiaohaodianquanxingyuntanqiu"), Ballinko.inst.proPrice));
            }
            // buyCount is raised and the event fires right away, whether or not the dialog is
            // confirmed or the store purchase finishes.
            Ballinko.inst.buyCount += 1;

            EventCenter.Trigger("evt_ballinko_pro_start");
        }

        public void OnBtnCancel()
        {
            // Closing runs only inside the confirm callback; the null argument means nothing extra
            // happens on the other choice.
            MessageBox.Inst.Show(() =>
             {
                 EventCenter.Trigger("evt_ballinko_close");
                 Ballinko.inst.isSocketReconnect = false;
                 Destroy(gameObject);
             }, null, Config.Str("string_gangzhuguanbi"));
        }

        /// <summary>
        /// Uses the same id-to-icon mapping as BallinkoProReward.SetReward but sets no count text.
        /// </summary>
        public void SetReward(Image img, MsgCommonItem item)
        {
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
