/*
 * Lobby charge button whose icon and action both depend on ShopData.inst.pennyType. Type 1 shows
 * the charge icon and opens the shop's gift tab. Any other value shows the first-recharge icon and
 * loads the first-recharge popup. The button destroys itself when "penny_charge_success" fires
 * while it is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Fish
{
    public class BtnCharge : MonoBehaviour
    {

        public Button btnCharge;
        public Animator animator;
        public Image btnImg;
        void Start()
        {
            // pennyType is read for the icon only once, here, while OnBtnCharge reads it again on
            // every click.
            if (ShopData.inst.pennyType == 1)
            {
                btnImg.sprite = Asset.LoadSprite("atlas_lobby", "lobby_icon_charge");
            }
            else
            {
                btnImg.sprite = Asset.LoadSprite("atlas_lobby", "lobby_icon_first_recharge");
            }
        }
        void OnEnable()
        {
            EventCenter.Listen("penny_charge_success",OnEvtChargeSuccess);
        }

        void OnDisable()
        {
            EventCenter.Ignore("penny_charge_success",OnEvtChargeSuccess);
        }

        void OnEvtChargeSuccess(params object[] arr)
        {
            Destroy(gameObject);
        }
        public void OnBtnCharge()
        {
            if (ShopData.inst.pennyType == 1)
            {
                Shop.ShowWindow("gift", true);
            }
            else
            {
                Fish.UIPopup.Load("ui_first_rechange", "main", false);
            }
        }
    }
}
