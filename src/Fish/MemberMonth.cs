/*
 * Monthly membership window: Start picks the button label, the description and the animator's
 * isMember flag from Me.isMonthMember, and OnBtnBuy either goes to StoreEx.inst.Buy or shows a
 * confirmation that orders the first product of ShopData.inst.memberList. While enabled it listens
 * for noble_gift_buy, which destroys the window, and buy_gold_addition, which shows a percentage
 * badge.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Fish
{
    public class MemberMonth : WindowBase
    {
        /// <summary>
        /// Read at construction, so memberList must be non-empty by then.
        /// </summary>
        string memberStr = ShopData.inst.memberList[0].productId;
        public GameObject artifactAddition;
        public Text btnText;
        public TextMeshProUGUI textDes;
        public Animator ani;
        public GameObject obj1, obj2;
        void Start()
        {
            if (!Me.isMonthMember)
            {
                btnText.text = Config.Str("string_mashanggoumai");
                ani.SetBool("isMember", false);
            }
            else
            {
                textDes.text = string.Format(Config.Str("string_guizuyuekashengyu1"), Me.monthMemRemainDays);
                btnText.text = Config.Str("string_xufei");
                ani.SetBool("isMember", true);
            }
        }

        public void OnBtnBuy()
        {
            int price = 300;//价格
            // With conch below 300, e.g. 250, the purchase goes straight to StoreEx and no dialog
            // appears; at 300 or more the confirmation dialog is shown instead.
            if (HandlerPlayerProperty.inst.conch < price)
            {
                StoreEx.inst.Buy(memberStr, "30","天月卡", 300);                
                return;
            }
            MessageBox.Inst.Show(DoOrderTransaction, null, string.Format(Config.Str("string_goumaiyuekalibao"),price));
        }

        void DoOrderTransaction()
        {
            NetSender.OrderTransaction(memberStr);
        }

        void OnEnable()
        {
            // Listeners are attached before the privilege ratio request goes out below.
            EventCenter.Listen("noble_gift_buy", OnEvtMemberBuy);
            EventCenter.Listen("buy_gold_addition", OnEvtBuyGoldAddtion);
            NetSender.SendFishMsg("game", "get_privilege_add_ratio_info");
        }

        void OnDisable()
        {
            EventCenter.Ignore("noble_gift_buy", OnEvtMemberBuy);
            EventCenter.Ignore("buy_gold_addition", OnEvtBuyGoldAddtion);
        }

        void OnEvtMemberBuy(params object[] arr)
        {
            Destroy(gameObject);
        }


        void OnEvtBuyGoldAddtion(object[] arr)
        {
            // arr[0] must be a boxed int; a ratio of 0 or less leaves the badge as it was, while
            // 15 shows as "15%" in the TextMeshProUGUI on child 0.
            int ratio = (int)arr[0];
            if(ratio > 0)
            {
                artifactAddition.SetActive(true);
                artifactAddition.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = string.Format("{0}%", ratio);
            }
        }


    }
}
