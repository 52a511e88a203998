/*
 * Shows weapon privilege perks in the lobby and offers a promotional gift pack. WeaponPrivilege
 * asks the server for privilege data on Start and stores the "weapon_privilege" reply in msg. Only
 * on the first reply does it fill a list of unlocked and locked perks, set a one-line summary that
 * rotates every three seconds while the list is collapsed, and start a per-second countdown on the
 * pack button. WeaponPromotion is opened from that button with the same msg; it shows the pack's
 * items and price and either sends a purchase or goes to the store. A "weapon_gift_buy" event
 * hides the button in one class and closes the window in the other.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;

namespace Fish
{
    public class WeaponPrivilege : MonoBehaviour
    {
        public GameObject btnMore;

        public TextMeshProUGUI loopText;

        public GameObject scrollView;
        public UIScrollView content;

        public Transform arrow;

        public GameObject btnPromotion;

        public UnityEngine.UI.Text countdown;

        /// <summary>
        /// The latest server reply; OnTick lowers its countdown in place, so a promotion window
        /// opened later reads the reduced value.
        /// </summary>
        private MsgWeaponPrivilege msg;

        /// <summary>
        /// Index into msg.privilegeLoop of the summary line currently shown.
        /// </summary>
        private int loopIndex;

        /// <summary>
        /// Set after the first Refresh, so later "weapon_privilege" replies only replace msg
        /// without redrawing.
        /// </summary>
        private bool refreshed;

        public void OnBtnPromotion()
        {
            // 弹出礼包界面
            var ui = UIPopup.Load<WeaponPromotion>("ui_lobby", "weapon_promotion");
            // The window receives the same message object, including whatever countdown is left on
            // it.
            ui.SetData(msg);
        }

        public void OnBtnMore()
        {
            // 改变箭头方向
            SetPanelVisible(!scrollView.activeSelf);

            // The panel state is read after the toggle: when collapsed, the summary line is reset
            // and rotation starts; when expanded, rotation stops.
            if(!scrollView.activeSelf)
            {
                SetLoopText();
                StartLoop();
            }
            else
            {
                StopLoop();
            }
        }

        private void Start()
        {
            // 隐藏已经暂时不出现的按钮
            btnMore.SetActive(PlayerInfo.WeaponInfo.maxWeaponId > 2149);
			
            // 监听炮台特权消息
            EventCenter.Listen("weapon_privilege", OnEvtWeaponForge);
            // 监听购买礼包消息
            EventCenter.Listen("weapon_gift_buy", OnEvtWeaponGiftBuy);

            // 发送特权消息
            NetSender.SendFishMsg("game", "weapon_privilege");
        }

        private void OnDestroy()
        {
            EventCenter.Ignore("weapon_privilege", OnEvtWeaponForge);
            EventCenter.Ignore("weapon_gift_buy", OnEvtWeaponGiftBuy);
        }

        private void OnEvtWeaponForge(object[] arr)
        {
            msg = (MsgWeaponPrivilege)arr[0];
            // Only the first reply triggers a redraw; later replies just update msg for
            // SetLoopText, OnTick and the promotion window.
            if(!refreshed)
            {
                Refresh();
            }
        }

        public void Refresh()
        {
            if(msg == null)
            {
                return;
            }

            // 停止特权切换动画
            StopLoop();

            // 显示特权详情
            SetPanelVisible(true);
            
            // 遍历生成item
            content.Clear(false);

            // Running row index across both lists, so locked rows follow the unlocked ones.
            int total = 0;

            // 解锁
            for(int i = 0; i < msg.privilegeUnlocked.Count; i++)
            {
                var item = content.Copy(total);
                var icon = item.GetComponentInChildren<UnityEngine.UI.Image>();
                var text = item.GetComponentInChildren<TextMeshProUGUI>();
                
                icon.sprite = Asset.LoadSprite("atlas_gun", "gun_icon_select");
                text.text = msg.privilegeUnlocked[i];
                // Unlocked rows use yellow text; the locked rows below use pale blue.
                text.color = new Color(0.988f, 0.855f, 0.239f);

                total++;
            }

            // 未解锁
            for(int i = 0; i < msg.privilegelocked.Count; i++)
            {
                var item = content.Copy(total);
                var icon = item.GetComponentInChildren<UnityEngine.UI.Image>();
                var text = item.GetComponentInChildren<TextMeshProUGUI>();
                
                icon.sprite = Asset.LoadSprite("atlas_gun", "gun_icon_locked");
                text.text = msg.privilegelocked[i];
                text.color = new Color(0.624f, 0.741f, 0.945f);

                total++;
            }

            // 显示已经解锁的特权
            SetPanelVisible(refreshed && msg.privilegeUnlocked.Count > 0);

            // 更新文本 但不触发切换动画
            SetLoopText();

            // A collapsed panel shows the rotating summary, so rotation starts only in that case.
            if (!scrollView.activeSelf)
            {
                StartLoop();
            }

            // 更新礼包倒计时
            if(msg.countdown > 0)
            {
                btnPromotion.SetActive(true);
                countdown.text = Utils.FormatCountdown(msg.countdown);

                // Cancelled first so repeated refreshes do not stack several repeating OnTick
                // calls.
                CancelInvoke("OnTick");
                InvokeRepeating("OnTick", 1, 1);
            }
            else
            {
                btnPromotion.SetActive(false);
            }

            refreshed = true;
        }

        private void OnEvtWeaponGiftBuy(object[] arr)
        {
            // 如果购买了礼包 此界面不显示
            CancelInvoke("OnTick");
            btnPromotion.SetActive(false);
        }

        private void SetPanelVisible(bool visible)
        {
            scrollView.SetActive(visible);
            // A y scale of -1 flips the arrow to point the other way while the panel is closed.
            arrow.localScale = new Vector3(1, visible ? 1 : -1, 1);
        }

        private void OnTick()
        {
            if (msg.countdown > 0)
            {
                // Post-decrement shows the current value and then lowers it; with 2 left, the
                // ticks show 2, then 1, then "00:00:00" and hide the button.
                countdown.text = Utils.FormatCountdown(msg.countdown--);
            }
            else
            {
                CancelInvoke("OnTick");

                countdown.text = "00:00:00";
                btnPromotion.SetActive(false);
            }
        }

        private void SetLoopText()
        {
            if (msg.privilegeLoop.Count > 0)
            {
                // Clamps the index when a newer reply has fewer entries; for example, index 4 with
                // 3 entries becomes 2.
                loopIndex = Mathf.Min(loopIndex, msg.privilegeLoop.Count - 1);

                // 循环显示解锁的详细信息
                loopText.text = msg.privilegeLoop[loopIndex];
                loopText.color = new Color(0.988f, 0.855f, 0.239f);
            }
            else if (msg.privilegeUnlocked.Count > 0)
            {
                // 显示第一条解锁的详细信息
                loopText.text = msg.privilegeUnlocked[0];
                loopText.color = new Color(0.624f, 0.741f, 0.945f);
            }
            else
            {
                // 显示第一条未解锁的详细信息
                loopText.text = msg.privilegelocked[0];
                // Reached only when both other lists are empty, so the locked list must then hold
                // at least one entry.
                loopText.color = new Color(0.624f, 0.741f, 0.945f);
            }
        }

        private void StartLoop()
        {
            // A single entry stays static; rotation needs at least two.
            if (msg.privilegeLoop.Count > 1)
            {
                Invoke("Loop", 3);
            }
        }

        private void StopLoop()
        {
            CancelInvoke("Loop");
        }

        private void Loop()
        {
            // Slides the text up 30 over 0.5s, jumps it to -30, swaps in the next entry, then
            // slides it back to 0 over 0.5s.
            var seq = DOTween.Sequence();
            
            seq.Append(loopText.rectTransform.DOAnchorPosY(30, 0.5f));
            seq.Append(loopText.rectTransform.DOAnchorPosY(-30, 0));
            seq.AppendCallback(() =>
            {
                // Wraps around; with three entries the index runs 0, 1, 2, 0.
                loopIndex = (loopIndex + 1) % msg.privilegeLoop.Count;
                loopText.text = msg.privilegeLoop[loopIndex];
            });
            seq.Append(loopText.rectTransform.DOAnchorPosY(0, 0.5f));

            // Reschedules itself every 3 seconds until StopLoop cancels it.
            Invoke("Loop", 3);
        }
    }

    public class WeaponPromotion : WindowBase
    {
        // 礼包价格
        public UnityEngine.UI.Text value;

        // 礼包有效时间
        public UnityEngine.UI.Text time;

        // 物品图标
        public UnityEngine.UI.Image[] icons;

        // 物品数量
        public UnityEngine.UI.Text[] counts;

        // 物品详情
        public ActivityTipsPointer[] pointer;

        // 价格
        public UnityEngine.UI.Text price;

        private string prodId = "";

        /// <summary>
        /// Local copy of the countdown, so this window ticks independently of the message it was
        /// given.
        /// </summary>
        private int seconds;

        /// <summary>
        /// Stored for OnBtnBuy, which compares it with the player's balance.
        /// </summary>
        private int nPrice;

        private void Start()
        {
            EventCenter.Listen("weapon_gift_buy", OnEvtWeaponGiftBuy);
        }

        private void OnDestroy()
        {
            EventCenter.Ignore("weapon_gift_buy", OnEvtWeaponGiftBuy);
        }

        public void SetData(MsgWeaponPrivilege msg)
        {
            // 礼包倒计时
            if (msg.countdown > 0)
            {
                seconds = msg.countdown;
                time.text = string.Format(Config.Str("stringXhoulibaociaoshi"), Utils.FormatCountdown(seconds));

                CancelInvoke("OnTick");
                InvokeRepeating("OnTick", 1, 1);
            }
            nPrice = msg.price;
            prodId = msg.prodId;

            // 显示文本
            value.text = msg.value.ToString();
            price.text = msg.price.ToString();
            // Bounded by both icons and items; counts and pointer must be at least as long as
            // icons.
            for (int i = 0; i < icons.Length && i < msg.items.Count; i++)
            {
                var item = msg.items[i];

                icons[i].sprite = Asset.LoadSprite("atlas_icon", item.itemIcon);
                counts[i].text = Utils.AbbrWan(item.itemCount);

                pointer[i].title = item.itemTitle;
                pointer[i].desc = item.itemDesc;
            }
        }

        public void OnBtnBuy()
        {
            // For example, with a price of 300 and a balance of 250, the store purchase opens; at
            // 300 or more, a confirm dialog sends the order instead.
            if (HandlerPlayerProperty.inst.conch < nPrice)
            {
                // 玉石不足 先充值
                StoreEx.inst.Buy(prodId, "", "特权礼包", nPrice);
            }
            else
            {
                MessageBox.Inst.Show(() =>
                {
                    // 玉石足够 发送请求
                    DoOrderTransaction(prodId);
                }, null, string.Format(Config.Str("string_goumaitequanlibao"), nPrice));
            }
        }

        private void OnEvtWeaponGiftBuy(object[] arr)
        {
            MessageBox.Inst.Show(Config.Str("string_libaogoumaichenggong"));
            // Closes after any purchase event, since this window listens for as long as it exists.
            CloseWindow();
        }
        
        private void OnTick()
        {
            if (seconds > 0)
            {
                // Shows the current value and then lowers it, ending with an empty text once it
                // reaches 0.
                time.text = string.Format(Config.Str("stringXhoulibaociaoshi"), Utils.FormatCountdown(seconds--));
            }
            else
            {
                CancelInvoke("OnTick");

                time.text = "";
            }
        }

        private void DoOrderTransaction(string prodId)
        {
            NetSender.OrderTransaction(prodId);
        }
    }
}
