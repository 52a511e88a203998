/*
 * Opens the gift shop window and reports a fixed BI event code.
 */
using UnityEngine;

namespace Fish
{
    public class GameUIShop : MonoBehaviour
    {
         public void OnBtnShop()
         {
             Shop.ShowWindow("gift", true);
             BI.Inst.ReportBi(120072);
         }
    }
}
