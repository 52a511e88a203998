/*
 * Shop row that shows a product's localized name, icon and price, and on click records the price
 * in MedalShop.needMedal and asks for confirmation before ordering the product id.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Fish
{
    public class MedalShopItem : MonoBehaviour
    {
        public TextMeshProUGUI _name;
        public Image icon;
        public Text medalNum;
        public string price;
        public string nameStr;
        private ShopData.CommonProduct product;
        private string _id;

        public void SetItemData(ShopData.CommonProduct info)
        {
            // Null info returns early and leaves the row's previous data in place.
            if (info == null)
            {
                return;
            }
            product = info;
            _name.text = Config.Str(info.name);
            price = info.price.ToString();
            medalNum.text = price;
            _id = info.productId;
            nameStr = info.name;
            icon.sprite = Asset.LoadSprite("atlas_icon", info.icon);
        }

        public void OnBtnItem()
        {
            // Parses back the string stored by SetItemData, e.g. price 50 becomes "50" and then
            // 50; SetItemData must have run with non-null info, because product.name is read
            // below.
            MedalShop.needMedal = int.Parse(price);
            MessageBox.Inst.Show(delegate {
                NetSender.OrderTransaction(_id);
            }, null, string.Format(Config.Str("string_xunzhanghuanqu"),price,product.name));
        }
    }
}
