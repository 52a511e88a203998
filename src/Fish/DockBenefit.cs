/*
 * A benefit button in the large bottom slot, shown when the player is bankrupt and the bankruptcy
 * type is not Low. It hides when this player's gold rises above zero while bankrupt, or when this
 * player claims the benefit. The show_alms event shows it unless the player is bankrupt with type
 * Low.
 */
using UnityEngine;

namespace Fish
{
    public class DockBenefit : Dock
    {
        public DockBenefit() : base("ui_lobby", "benefit_lobby", Dock.Position.BottomBig, 8, false)
        {


        }
        void Start()
        {
            if (Benefit.isBankrupt && Benefit.bankRuptType != Benefit.BankRuptType.Low)
            {
                Show();
            }
        }

        void OnEnable()
        {
            EventCenter.Listen("show_alms", OnEvtShowBenefit);
            EventCenter.Listen("gold_info_change", OnEvtGoldChange);
            EventCenter.Listen("get_alms_success", OnEvtGetBenefitSuccess);
        }

        void OnDisable()
        {
            EventCenter.Ignore("show_alms", OnEvtShowBenefit);
            EventCenter.Ignore("gold_info_change", OnEvtGoldChange);
            EventCenter.Ignore("get_alms_success", OnEvtGetBenefitSuccess);
        }

        void OnEvtShowBenefit(params object[] arr)
        {
            // This test differs from Start's: a player who is not bankrupt also gets the button
            // here.
            if(!Benefit.isBankrupt || Benefit.bankRuptType != Benefit.BankRuptType.Low)
            {
                Show();
            }
        }

        void OnEvtGoldChange(params object[] arr)
        {
            // arr[0] must be a boxed long. It is matched against Me.userId so that other players'
            // gold changes are ignored.
            if((long)arr[0] == Me.userId && Benefit.isBankrupt && HandlerPlayerProperty.inst.gold>0)
            {
                Hide();
            }

        }

        void OnEvtGetBenefitSuccess(params object[] arr)
        {
            // Here arr[0] is unboxed as an int, so the event must carry an int user id.
            if ((int)arr[0] == Me.userId)
            {
                Hide();
            }
        }
    }
}
