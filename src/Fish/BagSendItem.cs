/*
 * Runs the gift-item dialog. SetData loads the item's icon, name and trade_limit, and starts the
 * send count at the smaller of trade_limit and the held amount. Finishing an edit in the user-id
 * field stores the id and asks the server to verify it. The "verify_call_back" event then shows
 * the target's name and the confirm button, or shows the nobody label when verification fails.
 * Finishing an edit in the amount field clamps the value between the minimum and the held amount.
 * OnBtnOK sends the gift, and "present_call_back" refreshes the count and closes the window.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using System.Linq;

namespace Fish
{
    public class BagSendItem : WindowBase
    {
        #region public var
        public Image icon;
        public TextMeshProUGUI itemName;
        public TextMeshProUGUI sendName;
        public TextMeshProUGUI sendId;
        public TextMeshProUGUI sendNum;
        public TextMeshProUGUI nameTip;
        public TextMeshProUGUI nobody;
        public TextMeshProUGUI textMinSend;
        public TMP_InputField userId;
        public TMP_InputField itemNum;
        public Button btnConfirm;
        public Text textBtnConfirm;
        //输入的玩家id
        public int toUserId;
        //该道具最大可以赠送的数量
        public int maxCount;
        //赠送数量
        public int sendCount;
        //道具id
        public int itemId;

        /// <summary>
        /// Taken from the config's trade_limit. It is the floor for every count change and the
        /// value the add-side wrap-arounds return to.
        /// </summary>
        public int minSendCount;
        #endregion
        private void OnEnable()
        {
            //给userId添加编辑监听器
            userId.onEndEdit.AddListener(OnUserIdTextChanged);
            //给道具数量添加编辑监听器
            itemNum.onEndEdit.AddListener(OnValueChanged);
            //nameTip - object可以设置为是否显示了名字的Tip，一开始置为不可用
            nobody.gameObject.SetActive(false);
            nameTip.gameObject.SetActive(false);
            sendName.gameObject.SetActive(false);
            // Both server responses arrive as object arrays through EventCenter, and the handlers
            // below cast their elements by position.
            EventCenter.Listen("verify_call_back", OnEvtVerifyUserId);
            EventCenter.Listen("present_call_back", OnEventPresentCallBack);
        }

        private void OnDisable()
        {
            EventCenter.Ignore("verify_call_back", OnEvtVerifyUserId);
            EventCenter.Ignore("present_call_back", OnEventPresentCallBack);

        }

        public void SetData(int id)
        {
            itemId = id;
            Config.Item config = Config.GetItem(itemId);//获取道具配置表信息
            BagItemInfo info = Bag.inst.GetItemInfoById(itemId);//获取玩家的道具数据
            maxCount = info.count;
            icon.sprite = Asset.LoadSprite("atlas_icon", config.icon);
            itemName.text = Config.Str(config.itemName);
            Config.Item scrollItem = Config.GetItem(id);
            minSendCount = (int)scrollItem.trade_limit;
            // Worked example: trade_limit 5 with 3 held starts at 3; with 12 held it starts at 5.
            sendCount = Math.Min(minSendCount, maxCount);
            itemNum.text = sendCount.ToString();
            textMinSend.text = sendCount.ToString();
            // Confirm stays hidden until a user id verifies successfully.
            btnConfirm.gameObject.SetActive(false);
        }
        void OnEvtVerifyUserId(params object[] arr)
        {
            int iretCode = (int)arr[0];
            int userId = (int)arr[1];
            string sendName = (string)arr[2];
            // Any positive return code is treated as an unknown user, so the nobody label shows
            // and the name and confirm are hidden. A code of zero or below shows the returned name
            // and enables confirm.
            if (iretCode > 0)
            {
                this.nobody.gameObject.SetActive(true);
                this.nameTip.gameObject.SetActive(false);
                this.sendName.gameObject.SetActive(false);
                this.btnConfirm.gameObject.SetActive(false);
            }
            else
            {
                this.nobody.gameObject.SetActive(false);
                this.nameTip.gameObject.SetActive(true);
                this.sendName.gameObject.SetActive(true);
                this.sendName.text = sendName;
                this.btnConfirm.gameObject.SetActive(true);
            }
        }
        void OnEventPresentCallBack(params object[] arr)
        {
            // After a present completes, the id prompt text is reset and the count is recomputed
            // from the updated bag before the window is destroyed.
            sendId.text = Config.Str("string_shuruwanjiaID");
            BagItemInfo info = Bag.inst.GetItemInfoById(itemId);
            maxCount = info.count;
            sendCount = Math.Min(minSendCount, maxCount);
            itemNum.text = sendCount.ToString();
            Destroy(gameObject);
        }
        public void OnBtnOK()
        {
            // toUserId stays 0 until a user-id edit parses, so 0 means nothing was entered. The
            // item id is sent offset by 10000.
            if (this.toUserId != 0)
            {
                //-----------发送赠送道具的协议-------
                NetSender.BagItemGive(this.sendCount, 10000 + itemId, this.toUserId);
            }
            else
            {
                MessageBox.Inst.Show(Config.Str("string_shuruwanjiaID"));
            }
        }

        public void OnBtnCancel()
        {
            Destroy(gameObject);
        }

        public void OnBtnAdd()
        {
            // Above the held amount the count wraps to minSendCount.
            if (sendCount < maxCount)
            {
                sendCount++;
                itemNum.text = sendCount.ToString();
            }
            else
            {
                sendCount = minSendCount;
                itemNum.text = sendCount.ToString();
            }
        }

        public void OnBtnSub()
        {
            // At or below minSendCount the count wraps up to the held amount.
            if (sendCount > minSendCount)
            {
                sendCount--;
                itemNum.text = sendCount.ToString();
            }
            else
            {
                sendCount = maxCount;
                itemNum.text = sendCount.ToString();
            }
        }
        public void OnValueChanged(string text)
        {
            // A failed parse leaves value at 0. With 8 held and a minimum of 5, typing 20 gives 8
            // and typing 2 gives 5. The floor is applied last, so when the minimum exceeds the
            // held amount, the minimum wins.
            int.TryParse(text, out int value);
            sendCount = Math.Min(value, maxCount);
            sendCount = Math.Max(minSendCount, sendCount);
            itemNum.text = sendCount.ToString();
        }
        private void OnUserIdTextChanged(string text)
        {
            // Non-numeric input parses to 0. An id equal to the player's own is not sent for
            // verification.
            int.TryParse(text, out toUserId);
            if (toUserId != Me.userId)
            {
                NetSender.BagVerifyUserId(toUserId);//---请求验证输入的玩家userid是否正确
            }
        }


        #region 长按相关

        /// <summary>
        /// Per-tick increment shared by the add and subtract hold timers; it is reset whenever a
        /// hold ends.
        /// </summary>
        int sendStep = 0;

        public void OnBtnPress()
        {
            InvokeRepeating("AutoSendAdd", 0.1f, 0.2f);
        }

        public void OnBtnPressCancel()
        {
            CancelInvoke("AutoSendAdd");
            sendStep = 0;
        }
        public void OnBtnPressUp()
        {
            CancelInvoke("AutoSendAdd");
            sendStep = 0;
        }

        void AutoSendAdd()
        {
            sendStep++;
            // With 10 held and a count of 1, the ticks give 2, 4, 7, and then the count resets to
            // minSendCount with the step at 0.
            if (sendStep + sendCount < maxCount)
            {
                sendCount += sendStep;
                itemNum.text = sendCount.ToString();
            }
            else
            {
                sendStep = 0;
                sendCount = minSendCount;
                sendCount += sendStep;
                itemNum.text = sendCount.ToString();
            }
        }



        public void OnBtnSubPress()
        {
            InvokeRepeating("AutoSendSub", 0.1f, 0.2f);
        }

        public void OnBtnSubPressCancel()
        {
            CancelInvoke("AutoSendSub");
            sendStep = 0;
        }
        public void OnBtnSubPressUp()
        {
            CancelInvoke("AutoSendSub");
            sendStep = 0;
        }

        void AutoSendSub()
        {
            sendStep++;
            // From 10 the ticks give 9, 7, 4, and then the count becomes maxCount minus 1 with the
            // step at 1.
            if (sendCount - sendStep > minSendCount)
            {
                sendCount -= sendStep;
                itemNum.text = sendCount.ToString();
            }
            else
            {
                sendStep = 1;
                sendCount = maxCount;
                sendCount -= sendStep;
                itemNum.text = sendCount.ToString();
            }
        }

        #endregion
    }

}
