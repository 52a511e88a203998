/*
 * Popup that plays the "charge" animation followed by "charge_loop", orders the first product of
 * ShopData.inst.penneyList when Buy is pressed, and calls NetSender.ChangeWeapon(100) whenever
 * penny_charge_success arrives while it is enabled. Shop.ShowWindow passes it a shop type so that
 * closing it can reopen the shop on that tab.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Fish
{
    public class FirstCharge : WindowBase
    {
        /// <summary>
        /// Read once when the component is constructed, so penneyList must already hold at least
        /// one entry by then.
        /// </summary>
        string pennyStr2 = ShopData.inst.penneyList[0].productId;
        public Animation ani;
        public bool isShowShop = false;
        public string shopType;

        void Start()
        {
            ani.Play("charge");
            ani.PlayQueued("charge_loop");
        }

        void OnEnable()
        {
            EventCenter.Listen("penny_charge_success", OnEvtChargeSuccess);
        }

        void OnDisable()
        {
            EventCenter.Ignore("penny_charge_success", OnEvtChargeSuccess);
        }

        public void OnBtnClose()
        {
            if (isShowShop)
            {
                // isShowPenny false skips the first-charge check, so the shop opens rather than
                // this popup again.
                Shop.ShowWindow(shopType, false);
            }
            Destroy(gameObject);
        }

        void OnEvtChargeSuccess(params object[] arr)
        {
            NetSender.ChangeWeapon(100);
        }

        public void OnBtnBuy()
        {
            DoOrderTransaction();
            
        }

        void DoOrderTransaction()
        {
            NetSender.OrderTransaction(pennyStr2);
        }

        public void SetShopInfo(bool isShow,string type)
        {
            isShowShop = isShow;
            shopType = type;
        }
    }
}
