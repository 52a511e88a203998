/*
 * Popup listing the online gift rewards with a countdown until they can be claimed. Start wires
 * the buttons, creates a one-second timer, plays a sound and calls RefreshView. RefreshView closes
 * the popup when the model has no reward, otherwise it fills up to four count labels. Each timer
 * tick recomputes _isCanGetReward, which decides whether Get sends a claim or just closes. Model
 * events refresh or destroy the popup. CloseWindow plays the close clip, slides the popup toward a
 * dock anchor, and destroys it when the clip ends.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class OnlineGiftView : MonoBehaviour
    {
        public Text TxtCoinsNum;
        public Text TxtDiamondNum;
        public Text TxtLockNum;
        public Text TxtFrozenNum;
        public Button GetButton;
        public Button CloseButton;
        public Animation Anim;
        public TMPro.TextMeshProUGUI TopTips;
        public TMPro.TextMeshProUGUI Countdown;
        public TMPro.TextMeshProUGUI BottomTips;

        private Timer _countdownTimer;
        /// <summary>
        /// Set only by UpdateCountdown, so it reflects the last one-second tick or refresh.
        /// </summary>
        private bool _isCanGetReward;

        void Start()
        {
            GetButton.onClick.AddListener(OnClickGetButton);
            CloseButton.onClick.AddListener(OnClickCloseButton);

            _countdownTimer = Timer.CreatePepeatTimer(0f, 1f);

            Audio.PlayEffect("online_gift");

            RefreshView();
        }

        void OnEnable()
        {
            EventCenter.Listen("evt_online_gift_update", OnHandleUpdateEvent);
            EventCenter.Listen("evt_online_gift_over", OnHandleGiftOverEvent);
        }

        void OnDisable()
        {
            EventCenter.Ignore("evt_online_gift_update", OnHandleUpdateEvent);
            EventCenter.Ignore("evt_online_gift_over", OnHandleGiftOverEvent);
        }

        void Update()
        {
            if (_countdownTimer.Update(Time.deltaTime))
            {
                UpdateCountdown();
            }
        }

        void OnHandleUpdateEvent(params object[] arr)
        {
            RefreshView();
        }

        void OnHandleGiftOverEvent(params object[] arr)
        {
            Destroy(this.gameObject);
        }

        void OnClickGetButton()
        {
            if (_isCanGetReward)
            {
                // The window stays open after a claim. A later "evt_online_gift_update" calls
                // RefreshView, which closes the window once no reward remains.
                OnlineGiftModel.inst.SendGetRewardMessage();
            }
            else
            {
                CloseWindow();
            }
        }

        void OnClickCloseButton()
        {
            CloseWindow();
        }

        void CloseWindow()
        {
            // Returns while any clip is playing. This keeps repeated clicks from restarting the
            // close clip or scheduling a second DelayDestroy.
            if (Anim.isPlaying)
                return;

            string showAnimName = "a_online_gift02";
            AnimationState showAnimState = Anim[showAnimName];

            // When the dock has a "rightNext01" child, the popup starts moving toward it 0.15 s
            // into the clip. The move ends together with the clip.
            Transform refTransform = DockManager.inst.transform.Find("rightNext01");
            if (refTransform != null)
            {
                GAction iconAction = GAction.Sequence(
                     GAction.DelayTime(0.15f),
                     GAction.MoveTo(showAnimState.length - 0.15f, refTransform.localPosition)
                     );
                gameObject.RunAction(iconAction);
            }

            Anim.Play(showAnimName);
            // Destruction waits for the clip's length. "evt_close_online_gift_window" is triggered
            // just before the object is destroyed.
            Invoke("DelayDestroy", showAnimState.length);
        }

        void DelayDestroy()
        {
            EventCenter.Trigger("evt_close_online_gift_window");
            Destroy(this.gameObject);
        }

        void RefreshView()
        {
            // The countdown runs first, so _isCanGetReward is current even when the popup closes
            // at once.
            UpdateCountdown();

            if (!OnlineGiftModel.inst.HasReward())
            {
                CloseWindow();
                return;
            }

            // Items map by index to the coin, diamond, lock and frozen labels. Items past the
            // fourth are ignored, and missing ones leave those labels unchanged.
            for (int i = 0; i < OnlineGiftModel.inst.RewardItems.Count; i++)
            {
                var item = OnlineGiftModel.inst.RewardItems[i];
                if (i == 0)
                {
                    TxtCoinsNum.text = string.Format("x{0}", item.Count);
                }
                if (i == 1)
                {
                    TxtDiamondNum.text = string.Format("x{0}", item.Count);
                }
                if (i == 2)
                {
                    TxtLockNum.text = string.Format("x{0}", item.Count);
                }
                if (i == 3)
                {
                    TxtFrozenNum.text = string.Format("x{0}", item.Count);
                }
            }
        }

        void UpdateCountdown()
        {
            long now_ts = Utils.GetServerNowTime() / 1000;
            long left_ts = OnlineGiftModel.inst.RewardTS - now_ts;
            Countdown.text = Utils.FormatCountdown((int)left_ts);
            // Uses the same rule as the dock entry: zero seconds left still counts as waiting.
            _isCanGetReward = left_ts < 0;
            if (left_ts < 0)
            {
                BottomTips.text = Config.Str("string_freeguide001");
            }
            else
            {
                BottomTips.text = Config.Str("string_freeguide002");
            }
        }
    }
}
