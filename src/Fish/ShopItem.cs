/*
 * Fills one shop tile for a chip, diamond or conch product from a ShopData.CommonProduct and
 * handles its buy button. One of SetChipItemData, SetDiamondItemData or SetConchItemData must run
 * before OnBtnItem. Those methods store product, id and productType, and OnBtnItem reads
 * product.price for non-conch products. OnEvtShopThemeAddition shows a theme bonus when its
 * message contains this tile's id. For chip products with a positive addition, it also alternates
 * that bonus with the artifact bonus through ShiftAddition.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine;
using TMPro;
namespace Fish
{
    public class ShopItem : MonoBehaviour
    {
        public Button btnItem;
        public Text twiceImg;
        public Text textPrice;
        public TextMeshProUGUI textName;
        public Image productIcon;
        public Text textGive;
        /// <summary>
        /// Last product passed to a Set*ItemData method; OnBtnItem reads its price, number and
        /// name.
        /// </summary>
        ShopData.CommonProduct product;

        /// <summary>
        /// Set by whichever setter ran; a conch product skips the balance check in OnBtnItem and is
        /// ordered directly.
        /// </summary>
        public ShopData.ProductType productType;

        public string id;
        public int innerid;

        public GameObject artifactAddition;
        public GameObject themeAddition;

        public GameObject vipPoint;
        public Text pointNumber;

        public TextMeshProUGUI intro2;

        void OnEvtBuyGoldAddtion(params object[] arr)
        {
        }

        /// <summary>
        /// arr[0] must be a MsgShopThemeAddition. When the message has this tile's id but no
        /// positive addition, or the tile is not a chip product, the artifact bonus is hidden. The
        /// theme bonus is then shown where it is, without starting a new animation.
        /// </summary>
        void OnEvtShopThemeAddition(params object[] arr)
        {
            MsgShopThemeAddition msg = (MsgShopThemeAddition)arr[0];
            if (msg.items.ContainsKey(id))
            {
                MsgShopThemeAddition.Item item = msg.items[id];
                Image icon = themeAddition.transform.Find("icon").GetComponent<Image>();
                Text count = themeAddition.transform.Find("count").GetComponent<Text>();

                icon.sprite = Asset.LoadSprite("atlas_icon", item.itemIcon);
                count.text = item.itemCount;

                if (msg.addition > 0 && productType == ShopData.ProductType.Chip)
                {
                    artifactAddition.SetActive(true);
                    themeAddition.SetActive(true);
                    themeAddition.transform.localPosition = new Vector2(-56, -70);
                    ShiftAddition();
                }
                else
                {
                    artifactAddition.SetActive(false);
                    themeAddition.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Same two 5-second alternating loops as in the gift tile, except that the theme bonus
        /// rests at y -11 between moves.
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
               GAction.MoveTo(0.5f, new Vector2(-56, -11)),
               GAction.DelayTime(2),
               GAction.MoveTo(0.5f, new Vector2(-56, 50)))));
        }
        public void SetChipItemData(ShopData.CommonProduct info)
        {
            if (info == null)
            {
                return;
            }
            product = info;

            productType = info.type;
            id = info.productId;
            innerid = info.innerId;

            twiceImg.text = Config.Str("string_zaizengjinbi");

            // ConchExChange prices are written as the number followed by the conch suffix; any
            // other buy type gets a yuan sign prefix, so price 30 shows as ￥30.
            if (info.buyType == ShopData.BuyType.ConchExChange)
            {
                textPrice.text = new System.Text.StringBuilder(info.price.ToString()).Append("点券").ToString();
            }
            else
            {
                textPrice.text = new System.Text.StringBuilder("￥").Append(info.price.ToString()).ToString();
            }

            productIcon.sprite = Asset.LoadSprite("atlas_icon", info.icon);
            textGive.text = Utils.MoneyFormat(info.number, 7); textName.text = info.name.ToString();
            // The bonus is number times the ratio, rounded up at five decimal places. Example:
            // number 100000 and ratio 0.123456 give CeilToInt(12345.6) = 12346, then 100000 *
            // 12346 / 100000 = 12346. Casting to long before multiplying keeps large products
            // within range. A ratio of zero or less leaves the artifact bonus as it was.
            if (info.addChipRation > 0)
            {
                artifactAddition.SetActive(true);
                Text count = artifactAddition.transform.Find("value").GetComponent<Text>();
                long v = (long)info.number * Mathf.CeilToInt(info.addChipRation * 100000) / 100000;
                count.text = Utils.AbbrWan(v);
            }
        }

        public void SetDiamondItemData(ShopData.CommonProduct info)
        {
            if (info == null)
            {
                return;
            }
            product = info;

            productType = ShopData.ProductType.Diamond;
            id = info.productId;
            innerid = info.innerId;

            // Without the first-purchase bonus, the bonus texts are hidden and the icon is set to
            // scale 1 at (-2, 20). With the bonus, only the texts' visibility is restored, and the
            // icon keeps its earlier scale and position.
            if (!info.isFirstBuy)
            {
                twiceImg.gameObject.SetActive(false);
                textGive.gameObject.SetActive(false);
                productIcon.transform.localScale = new Vector3(1, 1, 1);
                productIcon.transform.localPosition = new Vector3(-2, 20, 0);
            }
            else
            {
                twiceImg.gameObject.SetActive(true);
                textGive.gameObject.SetActive(true);
            }

            twiceImg.text = Config.Str("string_zaizengzuanshi");

            if (info.buyType == ShopData.BuyType.ConchExChange)
            {
                textPrice.text = new System.Text.StringBuilder(info.price.ToString()).Append("点券").ToString();
            }
            else
            {
                textPrice.text = new System.Text.StringBuilder("￥").Append(info.price.ToString()).ToString();
            }

            productIcon.sprite = Asset.LoadSprite("atlas_icon", info.icon);
            textGive.text = Utils.MoneyFormat(info.number, 7);
            textName.text = info.name.ToString();
        }

        public void SetConchItemData(ShopData.CommonProduct info)
        {
            if (info == null)
            {
                return;
            }

            product = info;

            id = info.productId;
            productType = ShopData.ProductType.Conch;

            // Conch tiles never show the bonus texts, use a fixed icon placement and a price text
            // scaled to 1.1; innerid is not set here.
            twiceImg.gameObject.SetActive(false);
            textGive.gameObject.SetActive(false);
            productIcon.transform.localScale = new Vector3(1, 1, 1);
            productIcon.transform.localPosition = new Vector3(-2, 20, 0);
            if (info.buyType == ShopData.BuyType.ConchExChange)
            {
                textPrice.text = new System.Text.StringBuilder(info.price.ToString()).Append("点券").ToString();
            }
            else
            {
                textPrice.text = new System.Text.StringBuilder("￥").Append(info.price.ToString()).ToString();
            }
            textPrice.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);

            productIcon.sprite = Asset.LoadSprite("atlas_icon", info.icon);
            textGive.text = Utils.MoneyFormat(info.number, 7);
            textName.text = info.name.ToString();
        }

        /// <summary>
        /// Conch products are ordered by id directly. For other products, a certified player short
        /// of conch goes to the StoreEx purchase with the product's number and name. An uncertified
        /// player short of conch gets a top-up prompt leading to ShowConch. A player with enough
        /// conch confirms and then DoOrderTransaction orders with conch.
        /// </summary>
        public void OnBtnItem()
        {
            if (productType == ShopData.ProductType.Conch)
            {
                NetSender.OrderTransaction(id);
            }
            else
            {
                int price = product.price;
                if (HandlerPlayerProperty.inst.conch < price)
                {
                    if (Certificate.inst.isCertification)
                    {
                        StoreEx.inst.Buy(id, product.number.ToString(), product.name, price);
                    }
                    else
                    {
                        MessageBox.Inst.Show(ShowConch, null, "点券不足，请充值");
                    }
                }
                else
                {
                    MessageBox.Inst.Show(DoOrderTransaction, null, string.Format(Config.Str("string_xiaohaodianquanduihuan"), price, "", product.name));
                }
            }
        }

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
            NetSender.OrderTransaction(id);
        }
    }
}
