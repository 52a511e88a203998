/*
 * Shows the player's gold and diamond totals. The texts are filled on enable and refreshed on
 * either change event while the object stays enabled; the listeners are removed on disable.
 */
using UnityEngine;
using TMPro;

namespace Fish
{
    public class GameUITestChip : MonoBehaviour
    {
        public TextMeshProUGUI textChip;
        public TextMeshProUGUI textDiamond;
        private void OnEnable()
        {
            textChip.text = "金币:" + Utils.GetGainNumberString(Me.HandlerGetGold());
            textDiamond.text = "钻石:" + Utils.GetGainNumberString(Me.HandlerGetDiamond());

            EventCenter.Listen("text_gold_info_chg", OnEvtChange);
            EventCenter.Listen("text_diamond_info_chg", OnEvtChange);
        }

        private void OnDisable()
        {
            EventCenter.Ignore("text_gold_info_chg", OnEvtChange);
            EventCenter.Ignore("text_diamond_info_chg", OnEvtChange);
        }

        private void OnEvtChange(params object[] arr)
        {
            // Either event rewrites both texts, so one handler serves both subscriptions.
            textChip.text = "金币:" + Utils.GetGainNumberString(Me.HandlerGetGold());
            textDiamond.text = "钻石:" + Utils.GetGainNumberString(Me.HandlerGetDiamond());
        }
    }
}
