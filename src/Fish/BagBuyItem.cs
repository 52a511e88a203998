/*
 * Runs a buy-quantity dialog for one bag item. SetData reads the item's config price and the
 * player's held count, caps the amount by both the diamond balance and the holding limit, and
 * shows a count of 1 with its diamond cost. Tap handlers change the count by one and wrap around
 * at either end. Hold handlers start a repeating timer whose step grows each tick, and buyStep is
 * shared by the add and subtract timers and cleared when a hold ends. OnBtnOK sends the chosen
 * count with the server item id and closes the window.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;


namespace Fish
{
    public class BagBuyItem : WindowBase
    {

        public TextMeshProUGUI _diamondNum;
        public TextMeshProUGUI _buyNum;
        private int _itemId;
        private int _srvItemId;
        private int _buyItemPrice;

        private int maxBuyNumber;

        private int minBuyCount = 1;
        /// <summary>
        /// Amount added or removed per repeating tick; it grows by one each tick and is reset to 0
        /// whenever a hold ends.
        /// </summary>
        private int buyStep;
        private int maxBuyCount;
        private int buyCount;

        public void SetData(int itemId)
        {
            Config.Item config = Config.GetItem(itemId);
            BagItemInfo info = Bag.inst.GetItemInfoById(itemId);

            _srvItemId = config.serve_id;
            _buyItemPrice = config.price;
            minBuyCount = 1;
            //钻石可购买的量
            int diamondCount = (int)HandlerPlayerProperty.inst.diamond / config.price;
            //持有上限剩余的量
            int remainCount = config.maxNumber - info.count;
            // Worked example: 950 diamonds at price 100 gives 9 by integer division; maxNumber 20
            // with 15 held leaves 5, so maxBuyCount is 5.
            maxBuyCount = System.Math.Min(diamondCount, remainCount);
            buyCount = minBuyCount;
            _buyNum.text = minBuyCount.ToString();
            _diamondNum.text = (minBuyCount * config.price).ToString();
        }
        public void OnBtnOK()
        {
            NetSender.BagBuyItem(buyCount, _srvItemId);
            Destroy(gameObject);
        }

        public void OnBtnCancel()
        {
            Destroy(gameObject);
        }

        public void OnBtnAdd()
        {
            // Past the cap the count wraps back to the minimum of 1 instead of stopping.
            if (buyCount < maxBuyCount)
            {
                buyCount++;
                _buyNum.text = buyCount.ToString();
                _diamondNum.text = (buyCount * _buyItemPrice).ToString();
            }
            else
            {
                buyCount = minBuyCount;
                _buyNum.text = buyCount.ToString();
                _diamondNum.text = (buyCount * _buyItemPrice).ToString();
            }
        }

        public void OnBtnSub()
        {
            // At the minimum the count wraps up to maxBuyCount.
            if (buyCount > minBuyCount)
            {
                buyCount--;
                _buyNum.text = buyCount.ToString();
                _diamondNum.text = (buyCount * _buyItemPrice).ToString();
            }
            else
            {
                buyCount = maxBuyCount;
                _buyNum.text = buyCount.ToString();
                _diamondNum.text = (buyCount * _buyItemPrice).ToString();
            }
        }
        public void OnBtnPress()
        {
            // Calls AutoBuyAdd after 0.1 s and then every 0.2 s, until OnBtnPressUp or
            // OnBtnPressCancel cancels it by name.
            InvokeRepeating("AutoBuyAdd", 0.1f, 0.2f);
        }

        public void OnBtnPressCancel()
        {
            CancelInvoke("AutoBuyAdd");
            buyStep = 0;
        }
        public void OnBtnPressUp()
        {
            CancelInvoke("AutoBuyAdd");
            buyStep = 0;
        }

        void AutoBuyAdd()
        {
            buyStep++;
            // The step grows 1, 2, 3…, so from a count of 1 the ticks give 2, 4, 7, 11. When the
            // next jump would reach maxBuyCount, the count restarts at the minimum and the step at
            // 0.
            if (buyStep + buyCount < maxBuyCount)
            {
                buyCount += buyStep;
                _buyNum.text = buyCount.ToString();
                _diamondNum.text = (buyCount * _buyItemPrice).ToString();
            }
            else
            {
                buyStep = 0;
                buyCount = minBuyCount;
                buyCount += buyStep;
                _buyNum.text = buyCount.ToString();
                _diamondNum.text = (buyCount * _buyItemPrice).ToString();
            }
        }
        public void OnBtnSubPress()
        {
            InvokeRepeating("AutoSendSub", 0.1f, 0.2f);
        }

        public void OnBtnSubPressCancel()
        {
            CancelInvoke("AutoSendSub");
            buyStep = 0;
        }
        public void OnBtnSubPressUp()
        {
            CancelInvoke("AutoSendSub");
            buyStep = 0;
        }

        void AutoSendSub()
        {
            buyStep++;
            // From 20 the ticks give 19, 17, 14. When the jump would reach the minimum, the count
            // becomes maxBuyCount minus 1 and the step restarts at 1, so the next tick subtracts
            // 2.
            if (buyCount - buyStep > minBuyCount)
            {
                buyCount -= buyStep;
                _buyNum.text = buyCount.ToString();
                _diamondNum.text = (buyCount * _buyItemPrice).ToString();
            }
            else
            {
                buyStep = 1;
                buyCount = maxBuyCount;
                buyCount -= buyStep;
                _buyNum.text = buyCount.ToString();
                _diamondNum.text = (buyCount * _buyItemPrice).ToString();
            }
        }
    }
}
