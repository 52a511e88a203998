/*
 * Fills one gift-store tile from a MsgGiftStore.Package and handles its purchase button. SetData
 * is the entry point: it stores prodId, limit_type and nPrice, which OnBtn and OnSoldOut read
 * later. It also lays out the title, icon, description, tips, up to three reward slots and the
 * value label, and starts a once-per-second countdown through InvokeRepeating. While the component
 * is enabled it listens for shop_theme_addition. When that message lists this tile's prodId, the
 * tile shows the theme bonus and cycles it with the artifact bonus. OnBtn picks between a free
 * claim, a conch order after confirmation, and an external purchase or top-up prompt.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Fish
{
    public class ShopGiftItem : MonoBehaviour
    {
        public GameRedDot redDot;
        /// <summary>
        /// Product id set in SetData; it is used for the red dot name, the theme-addition lookup
        /// and every request this tile sends.
        /// </summary>
        string prodId;
        public TextMeshProUGUI title;
        public Image icon;

        // 装备神器加成
        public GameObject artifactAddition;
        public GameObject themeAddition;

        public GameObject descBg;
        public Text desc;

        public GameObject tips;
        public TextMeshProUGUI tipsTxt;
        public GameObject arrow1;
        public GameObject arrow2;

        public GameObject item1;
        public Image itemIcon1;
        public Text itemCount1;

        public GameObject item2;
        public Image itemIcon2;
        public Text itemCount2;

        public GameObject item3;
        public Image itemIcon3;
        public Text itemCount3;

        public Image label;
        public Image value;

        public TextMeshProUGUI countdown;

        public Text price;
        public GameObject soldOut;

        public GameObject vipPoint;
        public Text pointNumber;
        /// <summary>
        /// Remaining countdown seconds; _OnCountdown lowers it by one on each tick.
        /// </summary>
        int seconds;

        /// <summary>
        /// Package price times ten; zero marks a free package in OnBtn, and any other value is
        /// compared with the player's conch balance.
        /// </summary>
        int nPrice;
        /// <summary>
        /// Kept so OnSoldOut can choose between the lifetime and the other sold-out message.
        /// </summary>
        string limit_type;

        public void SetData(MsgGiftStore.Package package)
        {
            prodId = package.prodId;
            // The red dot name is set 0.1 seconds later. Invoke finds the method by its name
            // string, so renaming SetRedDot without changing this string stops the red dot from
            // being set.
            Invoke("SetRedDot", 0.1f);

            // Adds an extra frame effect prefab under this tile for this one product id, and only
            // while it is not sold out.
            if (prodId == "TY28GIFTSTORE12209" && package.soldOut == false)
                Asset.LoadPrefab(transform, "ui_effect", "shop_item_biankuang");
            // Only life and perDay set the title; any other limit type leaves the title text as it
            // already was.
            switch (package.limit_type)
            {
                case "life":
                    title.text = string.Format(Config.Str("string_zhongshenxiangouXci"), package.title);
                    break;
                case "perDay":
                    title.text = string.Format(Config.Str("string_meirixiangouXci"), package.title);
                    break;
            }

            limit_type = package.limit_type;
            CheckArtifactAddtin(package);
            SetIcon(package.icon);

            // The background is hidden for a null or empty desc, but desc.text is still assigned
            // from Config.Str of it on the next line.
            descBg.SetActive(!string.IsNullOrEmpty(package.desc));
            desc.text = Config.Str(package.desc);

            SetTips(package.tips, package.tipsType);
            SetItems(package);

            // An empty value shows the free label at x 0 and hides the value image. Otherwise the
            // label moves to x -68 to make room for the sprite named by package.value.
            if (string.IsNullOrEmpty(package.value))
            {
                label.sprite = Asset.LoadSprite("atlas_gift", "gift_txt_free");
                label.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -78);
                label.SetNativeSize();
                value.gameObject.SetActive(false);
            }
            else
            {
                label.sprite = Asset.LoadSprite("atlas_gift", "gift_value");
                label.GetComponent<RectTransform>().anchoredPosition = new Vector2(-68, -78);
                label.SetNativeSize();
                value.gameObject.SetActive(true);
                value.sprite = Asset.LoadSprite("atlas_gift", package.value);
                value.SetNativeSize();
            }

            SetCountdown(package.countdown);

            // Example: price 1 gives nPrice 10, shown with the yuan sign as 1; price 6 gives 60,
            // shown with the conch suffix; price 0 gives 0, which OnBtn treats as free.
            nPrice = package.price * 10;
            if (nPrice == 10) price.text = "￥1";
            else price.text = nPrice + "点券";
            soldOut.SetActive(package.soldOut);
        }

        /// <summary>
        /// Listening is tied to enable and disable, so a hidden tile gets no theme-addition events
        /// and the handler is removed before the object goes inactive.
        /// </summary>
        void OnEnable()
        {
            EventCenter.Listen("shop_theme_addition", OnEvtShopThemeAddition);
        }

        void OnDisable()
        {
            EventCenter.Ignore("shop_theme_addition", OnEvtShopThemeAddition);
        }

        /// <summary>
        /// arr[0] must be a MsgShopThemeAddition; a message without this tile's prodId leaves both
        /// bonuses untouched.
        /// </summary>
        void OnEvtShopThemeAddition(params object[] arr)
        {
            MsgShopThemeAddition msg = (MsgShopThemeAddition)arr[0];
            if (msg.items.ContainsKey(prodId))
            {
                MsgShopThemeAddition.Item item = msg.items[prodId];
                Image icon = themeAddition.transform.Find("icon").GetComponent<Image>();
                Text count = themeAddition.transform.Find("count").GetComponent<Text>();

                icon.sprite = Asset.LoadSprite("atlas_icon", item.itemIcon);
                count.text = item.itemCount;

                // The artifact bonus is turned on here even when CheckArtifactAddtin hid it
                // because package.addition was zero or less.
                artifactAddition.SetActive(true);
                themeAddition.SetActive(true);
                themeAddition.transform.localPosition = new Vector2(-56, -70);
                ShiftAddition();
            }
        }

        /// <summary>
        /// Both loops last 5 seconds, so they alternate. For 2 seconds the theme bonus waits at y
        /// -70. Over the next 0.5 seconds the artifact bonus moves up to 60 while the theme bonus
        /// rises to -8. The artifact bonus then jumps to -50 and waits 2 seconds. Over the last 0.5
        /// seconds it returns to 11 while the theme bonus moves out to 50. Stopping existing
        /// actions first keeps repeated events from stacking loops.
        /// </summary>
        void ShiftAddition()
        {
            GameObjectExtension.StopAllActions(artifactAddition);
            GameObjectExtension.RunAction(artifactAddition, GAction.RepeatForever(GAction.Sequence(
                GAction.DelayTime(2),
                GAction.MoveTo(0.5f, new Vector2(0, 60)),
                GAction.MoveTo(0, new Vector2(0, -50)),
                GAction.DelayTime(2),
                GAction.MoveTo(0.5f, new Vector2(0, 11)))));

            GameObjectExtension.StopAllActions(themeAddition);
            GameObjectExtension.RunAction(themeAddition, GAction.RepeatForever(GAction.Sequence(
                GAction.MoveTo(0, new Vector2(-56, -70)),
                GAction.DelayTime(2),
                GAction.MoveTo(0.5f, new Vector2(-56, -8)),
                GAction.DelayTime(2),
                GAction.MoveTo(0.5f, new Vector2(-56, 50)))));
        }

        void SetRedDot()
        {
            redDot.SetDotName("gift_store_" + prodId);
        }

        /// <summary>
        /// The lifetime message is used only when limit_type is life; any other value, including
        /// null, gets the second message.
        /// </summary>
        public void OnSoldOut()
        {
            if (limit_type == "life")
            {
                MessageBox.Inst.Show(Config.Str("string_libaoshouqin1"));
            }
            else
            {
                MessageBox.Inst.Show(Config.Str("string_libaoshouqin2"));
            }
        }

        /// <summary>
        /// A free package sends the claim request. If the conch balance is below nPrice, or for one
        /// product id until Store.inst.bought1Gift is true, a certified player goes to the external
        /// purchase. An uncertified player gets a top-up prompt that leads to ShowConch. With
        /// enough conch, a confirmation box runs DoOrderTransaction.
        /// </summary>
        public void OnBtn()
        {
            if (nPrice == 0)
            {
                NetSender.SendFishMsg("game", "gift_store_free_get", "productId", prodId);
            }
            else
            {
                if (HandlerPlayerProperty.inst.conch < nPrice || ( prodId == "TY28TEXGIFTSTORE12209" && Store.inst.bought1Gift == false))
                {
                    if (Certificate.inst.isCertification)
                    {
                        StoreEx.inst.Buy(prodId, "", "礼包", nPrice);
                    }
                    else
                    {
                        MessageBox.Inst.Show(ShowConch, null, "点券不足，请充值");
                    }
                }
                else
                {
                    MessageBox.Inst.Show(DoOrderTransaction, null, string.Format(Config.Str("string_xiaohaodianquanduanhuanlibao"), nPrice));
                }
            }
        }

        /// <summary>
        /// Switches the shop to the conch tab and, for an uncertified player, also raises the
        /// certification tip with argument 2.
        /// </summary>
        void ShowConch()
        {
            EventCenter.Trigger("shop_change_tab", "conch");
            if (!Certificate.inst.isCertification)
            {
                EventCenter.Trigger("certification_tip", 2);
            }
        }

        void DoOrderTransaction()
        {
            NetSender.OrderTransaction(prodId);
        }

        /// <summary>
        /// Tries the atlas_icon atlas first and falls back to atlas_gift when that returns null;
        /// SetNativeSize then sizes the image to whichever sprite was found.
        /// </summary>
        void SetIcon(string _icon)
        {
            Sprite sp = Asset.LoadSprite("atlas_icon", _icon);
            if (sp == null)
            {
                sp = Asset.LoadSprite("atlas_gift", _icon);
            }
            icon.sprite = sp;
            icon.SetNativeSize();
        }

        /// <summary>
        /// A positive addition shows the artifact bonus with the amount formatted by
        /// Utils.MoneyFormat; zero or negative hides it.
        /// </summary>
        void CheckArtifactAddtin(MsgGiftStore.Package package)
        {
            if (package.addition > 0)
            {
                artifactAddition.SetActive(true);

                Text count = artifactAddition.transform.Find("value").GetComponent<Text>();
                count.text = Utils.MoneyFormat(package.addition, 7);
            }
            else
            {
                artifactAddition.SetActive(false);
            }
        }

        /// <summary>
        /// A null or empty tip hides the whole tip. The arrows show only for tipsType 2; other
        /// types show the text without arrows.
        /// </summary>
        void SetTips(string _tips, int tipsType)
        {
            if (string.IsNullOrEmpty(_tips))
            {
                tips.SetActive(false);
                return;
            }

            tips.SetActive(true);
            tipsTxt.text = Config.Str(_tips);

            arrow1.SetActive(tipsType == 2);
            arrow2.SetActive(tipsType == 2);
        }

        /// <summary>
        /// One item uses the middle slot alone. Two items use the outer slots pulled in to x -30
        /// and 30. Three or more use all three slots with the outer ones at -60 and 60, and only
        /// the first three items are shown. An empty list hides every slot.
        /// </summary>
        void SetItems(MsgGiftStore.Package package)
        {
            if (package.items.Count == 1)
            {
                item1.SetActive(false);
                item2.SetActive(true);
                item3.SetActive(false);

                itemIcon2.sprite = Asset.LoadSprite("atlas_icon", package.items[0].icon);
                itemCount2.text = package.items[0].count;
            }
            else if (package.items.Count == 2)
            {
                item1.SetActive(true);
                item2.SetActive(false);
                item3.SetActive(true);

                item1.transform.localPosition = new Vector2(-30, 0);
                item3.transform.localPosition = new Vector2(30, 0);

                itemIcon1.sprite = Asset.LoadSprite("atlas_icon", package.items[0].icon);
                itemCount1.text = package.items[0].count;

                itemIcon3.sprite = Asset.LoadSprite("atlas_icon", package.items[1].icon);
                itemCount3.text = package.items[1].count;
            }
            else if (package.items.Count >= 3)
            {
                item1.SetActive(true);
                item2.SetActive(true);
                item3.SetActive(true);

                item1.transform.localPosition = new Vector2(-60, 0);
                item3.transform.localPosition = new Vector2(60, 0);

                itemIcon1.sprite = Asset.LoadSprite("atlas_icon", package.items[0].icon);
                itemCount1.text = package.items[0].count;

                itemIcon2.sprite = Asset.LoadSprite("atlas_icon", package.items[1].icon);
                itemCount2.text = package.items[1].count;

                itemIcon3.sprite = Asset.LoadSprite("atlas_icon", package.items[2].icon);
                itemCount3.text = package.items[2].count;
            }
            else
            {
                item1.SetActive(false);
                item2.SetActive(false);
                item3.SetActive(false);
            }
        }

        /// <summary>
        /// Only the positive branch cancels a running countdown; zero or less just hides the text.
        /// </summary>
        void SetCountdown(int _seconds)
        {
            if (_seconds <= 0)
            {
                countdown.gameObject.SetActive(false);
            }
            else
            {
                CancelInvoke("_OnCountdown");

                seconds = _seconds;
                countdown.gameObject.SetActive(true);

                countdown.text = _FormatSeconds(_seconds);
                // The first tick comes after one second, then one every second, matching the
                // one-second decrement in _OnCountdown.
                InvokeRepeating("_OnCountdown", 1, 1);
            }
        }

        /// <summary>
        /// When the count reaches zero, the tile is shown as sold out and the repeating call is
        /// cancelled.
        /// </summary>
        void _OnCountdown()
        {
            seconds = seconds - 1;
            if (seconds <= 0)
            {
                countdown.gameObject.SetActive(false);
                soldOut.SetActive(true);
                CancelInvoke("_OnCountdown");
            }
            else
            {
                countdown.text = _FormatSeconds(seconds);
            }
        }

        /// <summary>
        /// Example: 3725 seconds gives h 1 with 125 left, then m 2 and seconds 5, passed in that
        /// order to the localized format.
        /// </summary>
        string _FormatSeconds(int seconds)
        {
            int h = seconds / (60 * 60);
            seconds = seconds % (60 * 60);

            int m = seconds / 60;

            seconds = seconds % 60;
            return string.Format(Config.Str("string_libaoxiaoshi"), h, m, seconds);
        }
    }
}
