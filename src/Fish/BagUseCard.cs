/*
 * Collects a phone number for using a card item. Each edit of the input is copied into numStr, and
 * SetData picks the first entry of the held item's idArray. OnBtnOK sends that id with the number
 * only when Utils.CheckPhoneNumberFormat accepts it. Otherwise a two-second tip asks for a valid
 * number and the window stays open.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Fish
{
    public class BagUseCard : WindowBase
    {
        public TMP_InputField phoneNum;
        public string numStr;

        public int itemId;
        void Start()
        {
            phoneNum.onValueChanged.AddListener(OnTextChanged);
        }
        private void OnTextChanged(string text)
        {
            numStr = text;
        }

        public void SetData(int Id)
        {
            Config.Item config = Config.GetItem(Id);
            BagItemInfo info = Bag.inst.GetItemInfoById(Id);
            // The first entry of the held item's idArray is sent, not the config id passed in.
            itemId = info.idArray[0];
        }
        public void OnBtnOK()
        {
            bool isTel = Utils.CheckPhoneNumberFormat(numStr);
            if (isTel)
            {
                NetSender.BagItemUseCard(itemId, numStr);
                Destroy(gameObject);
            }
            else
            {
                MessageTip.Inst.Show("请输入正确的电话号码", 2);
            }
        }
        public void OnBtnCancel()
        {
            Destroy(gameObject);
        }

    }
}
