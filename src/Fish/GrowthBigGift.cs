/*
 * Growth-fund activity tab. Start requests the fund list over the table channel during play and
 * the general channel otherwise, and both the update event and the purchase-success event rebuild
 * the page. Row i pairs entry i of gunUpReward with entry i of growUpFundReward, so only as many
 * rows as the shorter list are shown. The first rebuild animates the content to a chosen row and
 * stores its index. Later rebuilds jump straight to the same offset, which keeps the scroll
 * position across refreshes.
 */
namespace Fish
{
    using DG.Tweening;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;

    public class GrowthBigGift : ActivityBase
    {
        public GameObject btnBuy;

        public GameObject btnLeft;
        public GameObject btnRight;
        public UIScrollView scrollView;
        public RectTransform content;
        public GameObject lockFund;

        /// <summary>
        /// Index of the row last scrolled to. A value of 0 also means no auto-scroll has happened
        /// yet, so when the chosen row is 0 the next rebuild searches again.
        /// </summary>
        private int autoScrollIndex = 0;

        private void Start()
        {
            if (Game.playing)
                NetSender.SendTableMsg("table_call2", "grow_up_fund_list");
            else
                NetSender.SendFishMsg("game", "grow_up_fund_list");
        }
        private void OnEnable()
        {
            EventCenter.Listen("evt_grow_up_update", OnEvtUpdate);
            EventCenter.Listen("evt_buy_grow_up_sucess", OnEvtUpdate);
        }
        private void OnDisable()
        {
            EventCenter.Ignore("evt_grow_up_update", OnEvtUpdate);
            EventCenter.Ignore("evt_buy_grow_up_sucess", OnEvtUpdate);
        }

        /// <summary>
        /// Called on scroll. The left arrow shows once the content has moved more than 10 units
        /// left, and the right arrow shows until the content reaches -1680.
        /// </summary>
        public void OnScroll()
        {
            btnLeft.SetActive(content.anchoredPosition.x < -10);
            btnRight.SetActive(content.anchoredPosition.x > -1680);
        }

        private void OnEvtUpdate(object[] arr)
        {
            var inst = ActivityGrowthBigGift.inst;
            btnBuy.SetActive(!inst.isUnlock);
            lockFund.SetActive(!inst.isUnlock);

            scrollView.Clear();
            for (int i = 0, count = inst.gunUpReward.Count, count2 = inst.growUpFundReward.Count; i < count && i < count2; i++)
            {
                var itemview = scrollView.Copy(i).GetComponent<GrowthBigGiftItem>();
                itemview.SetData(inst.gunUpReward[i], inst.growUpFundReward[i]);
            }
            // The search takes the first row where either reward is in state 1. Failing that, it
            // takes the first row with a state 0, and failing that, row 0. Example: rows (2,2),
            // (0,2), (1,0) give pointer 2 and an offset of -240.
            if (autoScrollIndex == 0)
            {
                var notGetIndex = -1;
                var pointerIndex = -1;
                for (int i = 0, count = inst.gunUpReward.Count, count2 = inst.growUpFundReward.Count; i < count && i < count2; i++)
                {
                    var upItem = inst.gunUpReward[i];
                    var fundItem = inst.growUpFundReward[i];
                    if (notGetIndex == -1)
                    {
                        if (upItem.state == 0 || fundItem.state == 0)
                        {
                            notGetIndex = i;
                        }
                    }

                    if (upItem.state == 1 || fundItem.state == 1)
                    {
                        pointerIndex = i;
                        break;
                    }
                }
                autoScrollIndex = pointerIndex != -1 ? pointerIndex : (notGetIndex != -1 ? notGetIndex : 0);
                // Each row is 120 units wide, so row i sits at offset -120 × i.
                content.DOAnchorPosX(-120 * autoScrollIndex, 0.5f);
                // The arrows follow pointerIndex. When no row is claimable it is -1, which matches
                // neither test, so both arrows show.
                if (pointerIndex == 0)
                {
                    btnLeft.SetActive(false);
                    btnRight.SetActive(true);
                }
                else if (pointerIndex == Mathf.Max(0, ActivityGrowthBigGift.inst.gunUpReward.Count - 5))
                {
                    btnLeft.SetActive(true);
                    btnRight.SetActive(false);
                }
                else
                {
                    btnLeft.SetActive(true);
                    btnRight.SetActive(true);
                }
            }
            else
            {
                content.anchoredPosition = new Vector2(-120 * autoScrollIndex, content.anchoredPosition.y);
            }
        }

        public void OnBtnBuy()
        {
            UIPopup.Load("ui_activity_growth_big_gift", "buy");
        }

        public void OnBtnGetAll()
        {
            NetSender.GrowthBigGiftGetAll();
        }

        public void OnBtnLeft()
        {
            content.DOAnchorPosX(0, 0.5f);

        }
        public void OnBtnRight()
        {
            // Goes to the last stop: with 12 rows the index is 7 and the offset is -840.
            var index = Mathf.Max(0, ActivityGrowthBigGift.inst.gunUpReward.Count - 5);
            content.DOAnchorPosX(-120 * index, 0.5f);
        }
    }
}
