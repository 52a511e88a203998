/*
 * Keeps a shop type handed over by Shop.ShowWindow and, whenever this object is destroyed, reopens
 * the shop on that tab without the first-charge check.
 */
using UnityEngine;

namespace Fish
{
    public class FirstChargeCtrl : MonoBehaviour
    {
        private bool isShowShop = false;
        private string shopType = "";

        public void SetShopInfo(bool isShow, string type)
        {
            isShowShop = isShow;
            shopType = type;
        }

        void OnDestroy()
        {
            if (isShowShop)
            {
                Shop.ShowWindow(shopType, false);
            }
        }
    }
}
