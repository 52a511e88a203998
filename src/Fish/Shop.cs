/*
 * Shop window with four tabs: chip, diamond, conch and gift. Static ShowWindow and
 * ShowWindowWithScrollGift are the entry points; they may send a player who has not made a first
 * charge to a first-charge popup, and otherwise load the shop popup and call a tab handler. Each
 * tab handler calls InitScrollView, which rebuilds the scroll content from the matching ShopData
 * list or creates the ShopGift panel, requests bonus info and refreshes the VIP progress display,
 * and then swaps tab sprites so only the chosen tab looks selected. shop_charge_success rebuilds
 * the current tab and shop_change_tab selects a tab by name.
 */
using DG.Tweening;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Fish
{
    public class Shop : WindowBase
    {
        /// <summary>
        /// Current tab: InitScrollView writes it, OnEvtBuySuccess rebuilds from it, and OnBtnGift
        /// compares against it to skip a repeat.
        /// </summary>
        string shopType = "chip";
        public ScrollRect scrollRect;
        public Button btnGold;
        public Button btnDiamond;
        public Button btnCoupon;
        public Button btnGift;
        public Image textGold;
        public Image textDiamond;
        public Image textCoupon;
        public Image textGift;
        public Slider slideVip;
        public Text textCurVip;
        public Text textNextVip;
        public Text textMoreCharge;
        public Text textVip;
        public TextMeshProUGUI textHigh;
        public GameObject vipInfo;
        public Text vipPro;

        /// <summary>
        /// Holds the live ShopGift panel while the gift tab is shown, otherwise null; the tab
        /// handlers and OnEvtBuySuccess destroy the panel and clear this field.
        /// </summary>
        public ShopGift gift;
        /// <summary>
        /// Static so ShowWindowWithScrollGift can set it before any Shop exists; the gift case of
        /// InitScrollView reads it and resets it to false, so it stays set until a gift panel is
        /// next built.
        /// </summary>
        private static bool isNeedScrollGift = false;

        /// <summary>
        /// On every rebuild below level 9, hw_node is hidden and fish_node shown; at level 9
        /// neither is touched.
        /// </summary>
        public GameObject hw_node, fish_node;

        /// <summary>
        /// Maps ids 1, 2 and 4 to Config string keys; any other id has no entry, and the indexer
        /// throws for it.
        /// </summary>
        public static Dictionary<int, string> productNames = new Dictionary<int, string>
        {
            { 1, "string_jinbi" },
            { 2, "string_zuanshi" },
            { 4, "string_dianquan" },
        };

        void OnEnable()
        {
            // The gift tab button is visible only once ShopGiftData.inst.packages is non-null, and
            // this is checked each time the window is enabled.
            if(ShopGiftData.inst.packages != null)
            {
                btnGift.gameObject.SetActive(true);
            }
            else
            {
                btnGift.gameObject.SetActive(false);
            }

            EventCenter.Listen("shop_charge_success", OnEvtBuySuccess);
            EventCenter.Listen("shop_change_tab", OnEvtChangeTab);
        }

        void OnDisable()
        {
            EventCenter.Ignore("shop_charge_success", OnEvtBuySuccess);
            EventCenter.Ignore("shop_change_tab", OnEvtChangeTab);
        }

        /// <summary>
        /// Drops the gift panel before the rebuild; InitScrollView creates a new one if shopType is
        /// still "gift".
        /// </summary>
        void OnEvtBuySuccess(params object[] arr)
        {            
            if (gift != null)
            {
                Destroy(gift.gameObject);
                gift = null;
            }
            InitScrollView(shopType);
        }

        void OnEvtChangeTab(params object[] arr)
        {
            // arr[0] must be a string; a name that matches no case is ignored and the current tab
            // stays.
            string tab = (string)arr[0];
            switch (tab)
            {
                case "chip":
                    OnBtnGold();
                    break;
                case "diamond":
                    OnBtnDiamond();
                    break;
                case "conch":
                    OnBtnConch();
                    break;
                case "gift":
                    OnBtnGift();
                    break;
            }
        }

        void InitScrollView(string type)
        {
            shopType = type;
            // Walks from the last child down because DestroyImmediate detaches each child at once,
            // which keeps the remaining indices valid and leaves the content empty before new
            // items are added.
            for (int i = scrollRect.content.childCount - 1; i >= 0; --i)
            {
                DestroyImmediate(scrollRect.content.GetChild(i).gameObject);
            }
            RectTransform content = scrollRect.content;
            switch (type)
            {
                // Each of the three list tabs loads one shop_item prefab per list entry into the
                // content and fills it with the setter for that list; an empty list leaves the
                // view empty.
                case "chip":
                    for (int i = 0; i < ShopData.inst.chipList.Count; i++)
                    {
                        var go = Asset.LoadPrefab<ShopItem>(content.transform, "ui_shop", "shop_item");
                        go.SetChipItemData(ShopData.inst.chipList[i]);
                    }
                    break;
                case "diamond":
                    for (int i = 0; i < ShopData.inst.diamondList.Count; i++)
                    {
                        var go = Asset.LoadPrefab<ShopItem>(content.transform, "ui_shop", "shop_item");
                        go.SetDiamondItemData(ShopData.inst.diamondList[i]);
                    }
                    break;
                case "conch":
                    for (int i = 0; i < ShopData.inst.conchList.Count; i++)
                    {
                        var go = Asset.LoadPrefab<ShopItem>(content.transform, "ui_shop", "shop_item");
                        go.SetConchItemData(ShopData.inst.conchList[i]);
                    }
                    break;
                case "gift":
                    // The gift panel is parented to anchor, not to the scroll content, so the
                    // clearing loop above never removes it; it is removed only through the gift
                    // field.
                    gift = Asset.LoadPrefab<ShopGift>(anchor.transform, "ui_shop", "shop_gift");
                    if (gift != null && isNeedScrollGift)
                    {
                        gift.scrollToCrystal = true;
                    }
                    isNeedScrollGift = false;
                    break;
                default:
                    break;
            }

            //--活动加成显示
            NetSender.SendFishMsg("game", "get_privilege_add_ratio_info");

            //--vip等级 显示
            if(Me.vipLevel == 9)
            {
                // Only at exactly level 9 does textHigh replace the progress panel, so from there
                // VIP10 is never shown as the next level.
                textHigh.gameObject.SetActive(true);
                vipInfo.gameObject.SetActive(false);
            }
            else
            {
                textHigh.gameObject.SetActive(false);
                vipInfo.gameObject.SetActive(true);
                textCurVip.text = "VIP" + Me.vipLevel;
                textNextVip.text = "VIP" + (Me.vipLevel + 1);
                hw_node.SetActive(false);
                fish_node.SetActive(true);
                // Experience is shown divided by 10 with integer division: vipExp 1234 and
                // vipExpNext 5000 give "123/500", and the remaining amount below shows (5000 -
                // 1234) / 10 = 376.
                vipPro.text = (Me.vipExp / 10).ToString() + "/" + (Me.vipExpNext / 10).ToString();
                // The 1.0f factor forces float division; with int division the slider would read 0
                // until vipExp reached vipExpNext, while here 1234/5000 gives 0.2468.
                slideVip.value = Me.vipExp * 1.0f / Me.vipExpNext;
                textMoreCharge.text = ((Me.vipExpNext - Me.vipExp) / 10).ToString();

                textVip.text = "VIP" + (Me.vipLevel + 1);


                // Fixed local positions for the remaining-amount and next-VIP labels, set again on
                // every rebuild.
                textMoreCharge.transform.localPosition = new Vector3(-266.7f, -205.8f, 0f);
                textVip.transform.localPosition = new Vector3(-96.1f, -206.9f, 0f);
            }

        }

        public void OnBtnGift()
        {
            BI.Inst.ReportBi(120084);
            // Selecting the gift tab while it is already shown returns before InitScrollView, so a
            // second panel is not created; the ReportBi call above still runs.
            if (shopType == "gift")
            {
                return;
            }
            InitScrollView("gift");
            // The selected tab gets a white text sprite and the common button sprite, the other
            // three get blue text and the press sprite; SetNativeSize after each swap makes each
            // Image take its new sprite's size.
            textGift.sprite = Asset.LoadSprite("atlas_shop_new", "shop_txt_white_gift");
            textGold.sprite = Asset.LoadSprite("atlas_shop_new", "shop_txt_blue_coin");
            textCoupon.sprite = Asset.LoadSprite("atlas_shop_new", "shop_txt_blue_counting");
            textDiamond.sprite = Asset.LoadSprite("atlas_shop_new", "shop_txt_blue_diamond");
            textGift.SetNativeSize();
            textGold.SetNativeSize();
            textCoupon.SetNativeSize();
            textDiamond.SetNativeSize();
            btnGold.image.sprite = Asset.LoadSprite("atlas_shop_new", "shop_btn_blue_press");
            btnDiamond.image.sprite = Asset.LoadSprite("atlas_shop_new", "shop_btn_blue_press");
            btnCoupon.image.sprite = Asset.LoadSprite("atlas_shop_new", "shop_btn_blue_press");
            btnGift.image.sprite = Asset.LoadSprite("atlas_shop_new", "shop_btn_blue_common");
            Invoke("OnEvtBuySuccess", 1f);
        }

        public void OnBtnClose()
        {
            EventCenter.Trigger("MAGIC_UI_REFRESH");
            Destroy(gameObject);
        }

        public void OnBtnVip()
        {
            Destroy(gameObject);
            UIPopup.Load("ui_lobby", "vip");
        }

        public void OnBtnGold()
        {
            BI.Inst.ReportBi(120081);
            // The list is rebuilt before the gift panel is destroyed, which does not matter
            // because the panel sits under anchor, outside the content that InitScrollView clears.
            InitScrollView("chip");
            if (gift != null)
            {
                Destroy(gift.gameObject);
                gift = null;
            }
            textGift.sprite = Asset.LoadSprite("atlas_shop_new", "shop_txt_blue_gift");
            textGold.sprite = Asset.LoadSprite("atlas_shop_new", "shop_txt_white_coin");
            textCoupon.sprite = Asset.LoadSprite("atlas_shop_new", "shop_txt_blue_counting");
            textDiamond.sprite = Asset.LoadSprite("atlas_shop_new", "shop_txt_blue_diamond");
            textGift.SetNativeSize();
            textGold.SetNativeSize();
            textCoupon.SetNativeSize();
            textDiamond.SetNativeSize();
            btnGold.image.sprite = Asset.LoadSprite("atlas_shop_new", "shop_btn_blue_common");
            btnDiamond.image.sprite = Asset.LoadSprite("atlas_shop_new", "shop_btn_blue_press");
            btnCoupon.image.sprite = Asset.LoadSprite("atlas_shop_new", "shop_btn_blue_press");
            btnGift.image.sprite = Asset.LoadSprite("atlas_shop_new", "shop_btn_blue_press");
        }

        public void OnBtnDiamond()
        {
            BI.Inst.ReportBi(120082);
            // Same order as the gold tab: rebuild the list first, then remove any gift panel, then
            // swap sprites to mark diamond as selected.
            InitScrollView("diamond");
            if (gift != null)
            {
                Destroy(gift.gameObject);
                gift = null;
            }
            textGift.sprite = Asset.LoadSprite("atlas_shop_new", "shop_txt_blue_gift");
            textGold.sprite = Asset.LoadSprite("atlas_shop_new", "shop_txt_blue_coin");
            textCoupon.sprite = Asset.LoadSprite("atlas_shop_new", "shop_txt_blue_counting");
            textDiamond.sprite = Asset.LoadSprite("atlas_shop_new", "shop_txt_white_diamond");
            textGift.SetNativeSize();
            textGold.SetNativeSize();
            textCoupon.SetNativeSize();
            textDiamond.SetNativeSize();
            btnGold.image.sprite = Asset.LoadSprite("atlas_shop_new", "shop_btn_blue_press");
            btnDiamond.image.sprite = Asset.LoadSprite("atlas_shop_new", "shop_btn_blue_common");
            btnCoupon.image.sprite = Asset.LoadSprite("atlas_shop_new", "shop_btn_blue_press");
            btnGift.image.sprite = Asset.LoadSprite("atlas_shop_new", "shop_btn_blue_press");
        }

        public void OnBtnConch()
        {
            BI.Inst.ReportBi(120083);
            // Same order as the other list tabs, with conch marked as selected.
            InitScrollView("conch");
            if (gift != null)
            {
                Destroy(gift.gameObject);
                gift = null;
            }
            textGift.sprite = Asset.LoadSprite("atlas_shop_new", "shop_txt_blue_gift");
            textGold.sprite = Asset.LoadSprite("atlas_shop_new", "shop_txt_blue_coin");
            textCoupon.sprite = Asset.LoadSprite("atlas_shop_new", "shop_txt_white_counting");
            textDiamond.sprite = Asset.LoadSprite("atlas_shop_new", "shop_txt_blue_diamond");
            textGift.SetNativeSize();
            textGold.SetNativeSize();
            textCoupon.SetNativeSize();
            textDiamond.SetNativeSize();
            btnGold.image.sprite = Asset.LoadSprite("atlas_shop_new", "shop_btn_blue_press");
            btnDiamond.image.sprite = Asset.LoadSprite("atlas_shop_new", "shop_btn_blue_press");
            btnCoupon.image.sprite = Asset.LoadSprite("atlas_shop_new", "shop_btn_blue_common");
            btnGift.image.sprite = Asset.LoadSprite("atlas_shop_new", "shop_btn_blue_press");
        }

        public static void ShowWindow(string type, bool isShowPenny = true)
        {
            // Requests new shop data before any window opens; ShowWindowWithScrollGift does not
            // send this request.
            NetSender.SendNewShopData();
            if (isShowPenny)
            {
                if (Store.inst.isPenny == 0)//判断是否购买过首充,1表示已充过
                {
                    // pennyType 1 opens FirstCharge from ui_shop and any other value opens
                    // FirstChargeCtrl from ui_first_rechange; both receive (true, type), so
                    // closing either calls ShowWindow again with isShowPenny false, which skips
                    // this branch.
                    int pennyType = ShopData.inst.pennyType;
                    if (pennyType == 1)//新首充
                    {
                        var go = UIPopup.Load<FirstCharge>("ui_shop", "charge");
                        if (go != null)
                        {
                            go.SetShopInfo(true, type);
                        }
                    }
                    else
                    {
                        var go = UIPopup.Load<FirstChargeCtrl>("ui_first_rechange", "main");
                        if (go != null)
                        {
                            go.SetShopInfo(true, type);
                        }
                    }
                    // The shop is not loaded in this call, even when UIPopup.Load returned null
                    // for the first-charge popup.
                    return;
                }
            }
            // Each known type loads a fresh shop popup and calls its tab handler; an unknown type
            // opens nothing.
            switch (type)
            {
                case "chip":
                    var win = UIPopup.Load<Shop>("ui_shop", "shop");
                    if (win != null)
                    {
                        win.OnBtnGold();
                    }
                    break;
                case "diamond":
                    var win1 = UIPopup.Load<Shop>("ui_shop", "shop");
                    if (win1 != null)
                    {
                        win1.OnBtnDiamond();
                    }
                    break;
                case "conch":
                    var win2 = UIPopup.Load<Shop>("ui_shop", "shop");
                    if (win2 != null)
                    {
                        win2.OnBtnConch();
                    }
                    break;
                case "gift":
                    var win3 = UIPopup.Load<Shop>("ui_shop", "shop");
                    if (win3 != null)
                    {
                        win3.OnBtnGift();
                    }
                    break;
            }

            
        }

        public static void ShowWindowWithScrollGift(string type, bool isShowPenny = true, bool isScroll = true)
        {
            // Stored in the static flag before any popup loads, so the ShopGift that the gift tab
            // creates can be told to scroll.
            isNeedScrollGift = isScroll;
            if (isShowPenny)
            {
                if (Store.inst.isPenny == 0)//判断是否购买过首充,1表示已充过
                {
                    // Unlike ShowWindow, this path always uses FirstCharge whatever pennyType is,
                    // and it sends no shop data request.
                    var go = UIPopup.Load<FirstCharge>("ui_shop", "charge");
                    if (go != null)
                    {
                        go.SetShopInfo(true, type);
                    }
                    return;
                }
            }
            // Same tab dispatch as ShowWindow; only the gift case consumes isNeedScrollGift.
            switch (type)
            {
                case "chip":
                    var win = UIPopup.Load<Shop>("ui_shop", "shop");
                    if (win != null)
                    {
                        win.OnBtnGold();
                    }
                    break;
                case "diamond":
                    var win1 = UIPopup.Load<Shop>("ui_shop", "shop");
                    if (win1 != null)
                    {
                        win1.OnBtnDiamond();
                    }
                    break;
                case "conch":
                    var win2 = UIPopup.Load<Shop>("ui_shop", "shop");
                    if (win2 != null)
                    {
                        win2.OnBtnConch();
                    }
                    break;
                case "gift":
                    var win3 = UIPopup.Load<Shop>("ui_shop", "shop");
                    if (win3 != null)
                    {
                        win3.OnBtnGift();
                    }
                    break;
            }
        }
    }

}
