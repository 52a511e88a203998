/*
 * Window for the bankruptcy offer, drawn from DoleData.inst. dole_update redraws the gifts, or
 * closes the window once the offer is gone or expired, and dole_end shows the lottery result.
 * Buying stores the chosen gift in DoleData before asking the network layer to start the order.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    // 破产特惠礼包 (ui_dole/dole_main): 一个或两个礼包, 购买走 SDK 支付; 发货后可抽一次倍数
    public class DoleMain : WindowBase
    {
        public GameObject gift1;
        public Text txtGold1;
        public Text txtPrice1;
        public Text txtGold2;
        public Text txtPrice2;
        public Text txtTime;
        public GameObject btnLottery;
        public Text txtMultiple;
        public Text txtWin;

        void OnEnable()
        {
            EventCenter.Listen("dole_update", OnEvtDoleUpdate);
            EventCenter.Listen("dole_end", OnEvtDoleEnd);
        }

        void OnDisable()
        {
            EventCenter.Ignore("dole_update", OnEvtDoleUpdate);
            EventCenter.Ignore("dole_end", OnEvtDoleEnd);
        }

        void Start()
        {
            // Draws once on start, which also closes the window at once if no offer is active.
            OnEvtDoleUpdate();
        }

        void Update()
        {
            var info = DoleData.inst.info;
            // The countdown is recomputed every frame from the end time, so it keeps running
            // between server updates.
            if (info != null)
                txtTime.text = Utils.FormatCountdown(info.endTime - Utils.GetTimeStamp());
        }

        void OnEvtDoleUpdate(params object[] arr)
        {
            var info = DoleData.inst.info;
            if (info == null || info.endTime <= Utils.GetTimeStamp())
            {
                CloseWindow();
                return;
            }
            // gift1 is shown only when showType is positive, while gift2's texts are always
            // filled. Prices are shown divided by 10, so 60 shows as 6.
            gift1.SetActive(info.showType > 0);
            txtGold1.text = Utils.GetGainNumberString(info.gift1.gold);
            txtPrice1.text = (info.gift1.price / 10).ToString();
            txtGold2.text = Utils.GetGainNumberString(info.gift2.gold);
            txtPrice2.text = (info.gift2.price / 10).ToString();
            btnLottery.SetActive(info.needLottery);
        }

        void OnEvtDoleEnd(params object[] arr)
        {
            var win = DoleData.inst.win;
            btnLottery.SetActive(false);
            // Expects at least two multipliers; for example 2 and 3 show as x2 x3.
            txtMultiple.text = "x" + win.multiple[0] + " x" + win.multiple[1];
            txtWin.text = Utils.GetGainNumberString(win.goldTotal);
        }

        public void OnBtnBuy1()
        {
            Buy(DoleData.inst.info.gift1);
        }

        public void OnBtnBuy2()
        {
            Buy(DoleData.inst.info.gift2);
        }

        void Buy(MsgDoleUpdate.GiftInfo gift)
        {
            // The gift is kept in shared DoleData state, so only the gift pressed last is
            // remembered.
            DoleData.inst.buyGift = gift;
            NetSender.OrderTransaction(gift.prodId);
        }

        public void OnBtnLottery()
        {
            NetSender.DoleLottery();
        }
    }
}
