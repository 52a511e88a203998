/*
 * Redeem-code dialog. Each edit of the input is copied into codeDetail. The redeem button sends it
 * to the server and closes the window, or shows a two-second tip and stays open when the field is
 * empty.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
namespace Fish
{
    public class CodeView : WindowBase
    {
        public TMP_InputField input;

        public string codeDetail = "";
        void Start()
        {
            input.onValueChanged.AddListener(OnTextChanged);
        }

        public void OnBtnHuanqu()
        {
            if (codeDetail == "")
            {
                MessageTip.Inst.Show("兑换码不可为空", 2);
            }
            else
            {
                NetSender.CodeGift(codeDetail);
                Destroy(gameObject);
            }
        }
        public void OnBtnCancel()
        {
            Destroy(gameObject);
        }
        private void OnTextChanged(string text)
        {
            codeDetail = text;
        }
    }
}
