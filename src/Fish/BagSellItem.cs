/*
 * Runs a sell-quantity dialog for one bag item, priced by the config's value field in chips.
 * SetData starts the count at everything held, which is also the cap, and the minimum is 1. Tap
 * and hold handlers change the count with wrap-around at both ends. sellStep is shared by the add
 * and subtract timers and cleared when a hold ends. OnBtnOK sends the count and server item id for
 * recycling and closes the window.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Fish
{
    public class BagSellItem : WindowBase
    {

        public TextMeshProUGUI _chipNum;
        public TextMeshProUGUI _sellNum;
        public GameObject sellObject;
        private int _itemId;
        private int _srvItemId;
        /// <summary>
        /// Held as long, so sellCount * _sellItemPrice is computed in 64-bit arithmetic.
        /// </summary>
        private long _sellItemPrice;
        private int sellStep;
        private int maxsellCount;
        private int minsellCount = 1;
        private int sellCount;
        public void SetData(int itemId)
        {
            Config.Item config = Config.GetItem(itemId);
            BagItemInfo info = Bag.inst.GetItemInfoById(itemId);

            _srvItemId = config.serve_id;
            _sellItemPrice = config.value;
            // Worked example: holding 8 at value 50 opens at 8 and shows 400 chips.
            sellCount = info.count;
            maxsellCount = info.count;
            // Ids 3111 through 3115 inclusive hide sellObject; the count and chip total below are
            // still filled in.
            if (itemId >= 3111 && itemId <= 3115)
            {
                sellObject.SetActive(false);
            }
            _sellNum.text = sellCount.ToString();
            _chipNum.text = (sellCount * _sellItemPrice).ToString();
        }
        public void OnBtnOK()
        {
            NetSender.BagItemRecycle(sellCount, _srvItemId);
            Destroy(gameObject);
        }

        public void OnBtnCancel()
        {
            Destroy(gameObject);
        }

        public void OnBtnAdd()
        {
            // Above the held amount the count wraps to minsellCount.
            if (sellCount < maxsellCount)
            {
                sellCount++;
                _sellNum.text = sellCount.ToString();
                _chipNum.text = (sellCount * _sellItemPrice).ToString();
            }
            else
            {
                sellCount = minsellCount;
                _sellNum.text = sellCount.ToString();
                _chipNum.text = (sellCount * _sellItemPrice).ToString();
            }
        }

        public void OnBtnSub()
        {
            // At 1 the count wraps up to the full held amount.
            if (sellCount > 1)
            {
                sellCount--;
                _sellNum.text = sellCount.ToString();
                _chipNum.text = (sellCount * _sellItemPrice).ToString();
            }
            else
            {
                sellCount = maxsellCount;
                _sellNum.text = sellCount.ToString();
                _chipNum.text = (sellCount * _sellItemPrice).ToString();
            }
        }
        public void OnBtnPress()
        {
            // Calls AutosellAdd after 0.1 s and then every 0.2 s, until a press-up or press-cancel
            // handler cancels it by name.
            InvokeRepeating("AutosellAdd", 0.1f, 0.2f);
        }

        public void OnBtnPressCancel()
        {
            CancelInvoke("AutosellAdd");
            sellStep = 0;
        }
        public void OnBtnPressUp()
        {
            CancelInvoke("AutosellAdd");
            sellStep = 0;
        }

        void AutosellAdd()
        {
            sellStep++;
            // With 10 held and a count of 1, the ticks give 2, 4, 7. The step-4 jump would reach
            // 11, so the count restarts at 1 with the step at 0.
            if (sellStep + sellCount < maxsellCount)
            {
                sellCount += sellStep;
                _sellNum.text = sellCount.ToString();
                _chipNum.text = (sellCount * _sellItemPrice).ToString();
            }
            else
            {
                sellStep = 0;
                sellCount = minsellCount;
                sellCount += sellStep;
                _sellNum.text = sellCount.ToString();
                _chipNum.text = (sellCount * _sellItemPrice).ToString();
            }
        }
        public void OnBtnSubPress()
        {
            InvokeRepeating("AutoSendSub", 0.1f, 0.2f);
        }

        public void OnBtnSubPressCancel()
        {
            CancelInvoke("AutoSendSub");
            sellStep = 0;
        }
        public void OnBtnSubPressUp()
        {
            CancelInvoke("AutoSendSub");
            sellStep = 0;
        }

        void AutoSendSub()
        {
            sellStep++;
            // From 10 the ticks give 9, 7, 4. Step 4 would leave 0, which is not above 1, so the
            // count becomes the held amount minus 1 and the step restarts at 1.
            if (sellCount - sellStep > minsellCount)
            {
                sellCount -= sellStep;
                _sellNum.text = sellCount.ToString();
                _chipNum.text = (sellCount * _sellItemPrice).ToString();
            }
            else
            {
                sellStep = 1;
                sellCount = maxsellCount;
                sellCount -= sellStep;
                _sellNum.text = sellCount.ToString();
                _chipNum.text = (sellCount * _sellItemPrice).ToString();
            }
        }
    }
}
