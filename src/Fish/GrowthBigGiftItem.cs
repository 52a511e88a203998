/*
 * One growth-fund row showing a level reward and a fund reward side by side, filled by
 * GrowthBigGift through SetData. State 1 shows the claim button and state 2 shows the check mark.
 * The row counts as finished when the level reward's state is above 0. Both claim buttons send the
 * stored weapon id, with 1 for the level reward or 2 for the fund reward.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Fish
{
    public class GrowthBigGiftItem : MonoBehaviour
    {
        public TextMeshProUGUI multiple;
        public GameObject finished;
        public GameObject btnUp;
        public TextMeshProUGUI nameUp;
        public Image iconUp;
        public Text countUp;
        public GameObject checkUp;
        public ActivityTipsPointer pointerUp;
        public GameObject btnFund;
        public TextMeshProUGUI nameFund;
        public Image iconFund;
        public Text countFund;
        public GameObject checkFund;
        public ActivityTipsPointer pointerFund;
        public Button btnBuyFund;

        /// <summary>
        /// Taken from the level reward so the claim buttons can send it after SetData returns.
        /// </summary>
        private int weaponId;

        public void SetData(MsgGrowUpItemData up, MsgGrowUpItemData fund)
        {
            weaponId = up.weaponId;
            multiple.text = up.multiple;
            finished.SetActive(up.state > 0);
            btnUp.SetActive(up.state == 1);
            // An invalid level reward hides its name, icon, count and check, and its tooltip
            // pointer keeps its previous title and description.
            if (!up.valid)
            {
                nameUp.gameObject.SetActive(false);
                iconUp.gameObject.SetActive(false);
                countUp.gameObject.SetActive(false);
                checkUp.SetActive(false);
            }
            else
            {
                nameUp.gameObject.SetActive(true);
                nameUp.text = up.itemName;
                iconUp.gameObject.SetActive(true);
                iconUp.sprite = Asset.LoadSprite("atlas_icon", up.itemIcon);
                iconUp.transform.localScale = up.scale;
                countUp.gameObject.SetActive(true);
                countUp.text = up.itemCount;

                pointerUp.title = up.itemName;
                pointerUp.desc = up.itemDesc;

                checkUp.SetActive(up.state == 2);
            }

            btnFund.SetActive(fund.state == 1);
            nameFund.text = fund.itemName;
            // This scale is always overwritten by one of the two branches below.
            iconFund.transform.localScale = fund.scale;
            // This icon loads a wing-atlas sprite at scale 0.88; every other icon loads from the
            // icon atlas at 0.5.
            if (fund.itemIcon == "icon_wing_06")
            {
                iconFund.sprite = Asset.LoadSprite("atlas_wing", "wing_3906");
                iconFund.transform.localScale = new Vector3(0.88f, 0.88f, 1f);
            }
            else
            {
                iconFund.sprite = Asset.LoadSprite("atlas_icon", fund.itemIcon);
                iconFund.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
            }
            // Resizes the rect to the sprite's own size and keeps the scale set above.
            iconFund.SetNativeSize();
            countFund.text = fund.itemCount;
            checkFund.SetActive(fund.state == 2);

            // Disabling the Button component rather than the object keeps the graphic visible but
            // makes it unclickable once the fund is unlocked.
            btnBuyFund.enabled = !ActivityGrowthBigGift.inst.isUnlock;

            pointerFund.title = fund.itemName;
            pointerFund.desc = fund.itemDesc;
        }
        public void OnBtnUp()
        {
            NetSender.GrowthBigGiftGet(weaponId, 1);
        }
        public void OnBtnFund()
        {
            NetSender.GrowthBigGiftGet(weaponId, 2);
        }
        public void OnBtnBuyFund()
        {
            UIPopup.Load("ui_activity_growth_big_gift", "buy");
        }
    }
}
