/*
 * Shows the three-day gift window. On start it subscribes to a refresh event and to a
 * reward-animation-finished event, and sends a request for the gift's scrolling message lines.
 * Each refresh reads the shared model to pick the variant artwork, switch between the claim and
 * next-day buttons, and mark the days. It then starts a scrolling ticker that pulls lines from the
 * model's queue. Claiming hides the mask and anchor and asks the model to request the reward, and
 * the window closes when the reward animation finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class ThreeDayGift : WindowBase
    {
        public Image img_ly;
        public Image img_fish;
        public Image img_title_ly;
        public Image img_title_fish;
        public Button btnGetReward;
        public Button btnNextDay;

        public GameObject anim1;
        public GameObject anim2;
        public GameObject anim3;

        public GameObject mask_1;
        public GameObject mask_2;
        public GameObject mask_3;

        public Text txt_1;
        public GameObject mask;
        public GameObject distAnchor;

        private void OnRefresh(params object[] arr)
        {
            bool isEndorse = ThreeDayGiftModel.inst.isEndorse;
            bool isGeted = ThreeDayGiftModel.inst.isRewardGeted;
            img_ly.gameObject.SetActive(isEndorse);
            img_title_ly.gameObject.SetActive(isEndorse);

            img_fish.gameObject.SetActive(!isEndorse);
            img_title_fish.gameObject.SetActive(!isEndorse);

            btnGetReward.gameObject.SetActive(!isGeted);
            btnNextDay.gameObject.SetActive(isGeted);

            int day = ThreeDayGiftModel.inst.reward_day;
            // Only the current unclaimed day plays its highlight animation.
            anim1.SetActive(!isGeted && day == 1);
            anim2.SetActive(!isGeted && day == 2);
            anim3.SetActive(!isGeted && day == 3);

            // A day is masked once it is past, or once it is the current day and already claimed.
            // For example, day 2 claimed masks days 1 and 2 and leaves day 3 open.
            mask_1.SetActive(day > 1 || (day == 1 && isGeted));
            mask_2.SetActive(day > 2 || (day == 2 && isGeted));
            mask_3.SetActive(day > 3 || (day == 3 && isGeted));

            MoveAnim(txt_1);
        }

        private void Start()
        {
            EventCenter.Listen(ThreeDayGiftConst.EVT_REFRESH_THREE_DAY_UI, OnRefresh);
            EventCenter.Listen("lottery_reward_ani_finish", OnRewardClose);
            NetSender.SendFishMsg("game", "get_new_user_3day_gift_leds");
        }

        void OnRewardClose(object[] arr)
        {
            CloseWindow();
        }

        void MoveAnim(Text text)
        {
            Queue<ThreeDayGiftModel.LedItem> items = ThreeDayGiftModel.inst.ledItems;
            // Refills the model's queue before it runs dry: fewer than four waiting lines triggers
            // another request.
            if (items.Count < 4)
            {
                ThreeDayGiftModel.inst.ReqLedInfo();
            }
            if (items.Count == 0) {
                text.text = "";
            } else {
                var info = items.Dequeue();
                text.text = info.strLed;
            }

            RectTransform rect = text.GetComponent<RectTransform>();
            // Each loop slides the text up 50, holds 1.5 seconds, then slides up 50 more. It then
            // swaps in the next line and snaps back to -50, so the new line starts below and rises
            // into view.
            var a = GAction.RepeatForever(GAction.Sequence(
                GAction.MoveBy(0.4f, new Vector2(0, 50)),
                GAction.DelayTime(1.5f),
                GAction.MoveBy(0.4f, new Vector2(0, 50)),
                GAction.CallFunc(delegate
                {
                    if (items.Count == 0) {
                        text.text = "";
                    } else {
                        var info = items.Dequeue();
                        text.text = info.strLed;
                        if (items.Count < 4)
                        {
                            ThreeDayGiftModel.inst.ReqLedInfo();
                        }
                    }
                    rect.localPosition = new Vector3(0, -50, 0);
                }
                )
                ));
            text.gameObject.RunAction(a);

        }

        private void OnDisable()
        {
            EventCenter.Ignore(ThreeDayGiftConst.EVT_REFRESH_THREE_DAY_UI, OnRefresh);
            EventCenter.Ignore("lottery_reward_ani_finish", OnRewardClose);
            // Once this window is disabled, the lobby is told to show its pending notice.
            LobbyPopNotice.inst.ShowNotice();
        }

        public void OnBtnGetReward() {
            mask.gameObject.SetActive(false);
            distAnchor.gameObject.SetActive(false);
            ThreeDayGiftModel.inst.ReqGetReward();
        }
    }
}
