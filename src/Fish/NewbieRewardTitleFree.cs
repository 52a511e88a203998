/*
 * Shows progress toward the next newbie lottery draw, counts down the reward's remaining time, and
 * opens the reward view when tapped. Start wires the button and may play a one-time unlock effect.
 * RefreshUI then derives the shots needed and a local end time, and UpdateView picks a display
 * state from the shared NewbieReward.inst. While enabled, the "newbie_reward_change" event re-runs
 * UpdateView. Update recomputes the seconds left every frame and writes them back to the model.
 * Once that value goes negative, it clears isShowNewbieTask and destroys the widget.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{ 
    public class NewbieRewardTitleFree : MonoBehaviour
    {
        public Animator Anim;
        public Image TitleImage;
        public Image RewardImage;
        public Image FinishImage;
        public Image ProgressBg;
        public Image ProgressImage;
        public Image ProgressLightImg;
        public Button GetRewardButton;
        public GameObject HintTarget;
        public TMPro.TextMeshProUGUI TxtNextRoomMoreTips;
        public TMPro.TextMeshProUGUI TxtNeedFireTips;
        public TMPro.TextMeshProUGUI TxtFireNumTips;
        public TMPro.TextMeshProUGUI TxtTapToLotteryTips;

        /// <summary>
        /// _localEndTime is an absolute Utils.Tick value in milliseconds, set by RefreshUI.
        /// _localLeftTime holds whole seconds left and starts at 0, so the first Update takes the
        /// counting branch instead of destroying the widget.
        /// </summary>
        private long _localEndTime = 0;
        private long _localLeftTime = 0;

        void Start()
        {
            GetRewardButton.onClick.AddListener(OnClickGetRewardButton);

            // The unlock effect plays only when RemoveAndCheckFirstUnlock returns true for this
            // key. The reward icon is hidden while the effect flies from its start point to the
            // icon's position.
            if (FreeGuideMgr.inst.RemoveAndCheckFirstUnlock("DockFreeMoneyGift"))
            {
                RewardImage.enabled = false;

                GameEffectItemCollect unlockEffect = Asset.LoadPrefab(
                    transform,
                    "ui_effect",
                    "item_collect"
                ).GetComponent<GameEffectItemCollect>();
                unlockEffect.SrcBundle = "effect";
                unlockEffect.SrcPrefab = "ui_unlock_lucky00";
                unlockEffect.DstBundle = "effect";
                unlockEffect.DstPrefab = "ui_unlock_lucky01";
                unlockEffect.SrcPoint = unlockEffect.GetBeginPosition();
                unlockEffect.DstPoint = RewardImage.transform.position;
                unlockEffect.Play();

                // Invoke resolves ShowIcon by its string name, so renaming that method stops the
                // icon from reappearing after the 5-second effect.
                Invoke("ShowIcon", 5.0f);
            }

            RefreshUI();
        }

        void OnEnable()
        {
            EventCenter.Listen("newbie_reward_change", OnHandleNewbieRewardChangeEvent);
        }

        void OnDisable()
        {
            EventCenter.Ignore("newbie_reward_change", OnHandleNewbieRewardChangeEvent);
        }

        void Update()
        {
            // Integer division truncates toward zero. For example, -500 ms left still yields 0 and
            // keeps counting, while -1000 ms yields -1. The widget is destroyed on the following
            // frame.
            if (_localLeftTime >= 0)
            {
                _localLeftTime = (_localEndTime - Utils.Tick) / 1000;
                // Writing the value back keeps the shared model current. RefreshUI later rebuilds
                // _localEndTime from this same leftTime.
                NewbieReward.inst.leftTime = _localLeftTime;
            }
            else
            {
                NewbieReward.isShowNewbieTask = false;
                Destroy(this.gameObject);
            }
        }

        private void ShowIcon()
        {
            RewardImage.enabled = true;
        }

        void OnHandleNewbieRewardChangeEvent(params object[] arr)
        {
            UpdateView();
        }

        void OnClickGetRewardButton()
        {
            Asset.LoadPrefab(UI.view, NewbieReward.inst.GetPrefabPlatform(), "newbie_reward_view");
        }

        void RefreshUI()
        {
            // Assumes the local seat has a player whose current weapon is set.
            PlayerInfo me = Game.players.Get(Game.seatId);

            // The result is the number of shots at the current weapon multiple needed to spend
            // needCostChip, rounded up.
            NewbieReward.inst.needFireNum = Math.Ceiling(NewbieReward.inst.needCostChip / me.curWeapon.multiple);

            // leftTime is in seconds. It is converted to milliseconds and anchored to the current
            // tick, so Update can count down against Utils.Tick.
            _localEndTime = Utils.Tick + NewbieReward.inst.leftTime * 1000;

            // Types 1 and 2 load the same icon. Type 3 only swaps the title sprite and resizes it.
            // Any other value keeps the prefab's sprites.
            if (NewbieReward.rewardType == 1)
            {
                RewardImage.sprite = Asset.LoadSprite("atlas_newbie_reward", "newbie_reward_icon");
            }
            else if (NewbieReward.rewardType == 2)
            {
                RewardImage.sprite = Asset.LoadSprite("atlas_newbie_reward", "newbie_reward_icon");
            }
            else if (NewbieReward.rewardType == 3)
            {
                TitleImage.sprite = Asset.LoadSprite("atlas_newbie_reward", "newbie_reward_text1");
                TitleImage.SetNativeSize();
            }

            UpdateView();
        }

        void UpdateView()
        {
            // Every element is hidden and the button is disabled first, so each branch below only
            // switches on what its state needs. Without costChipCongfig the widget stays in this
            // blank state.
            FinishImage.gameObject.SetActive(false);
            ProgressBg.gameObject.SetActive(false);
            ProgressImage.gameObject.SetActive(false);
            ProgressLightImg.gameObject.SetActive(false);
            TxtNextRoomMoreTips.gameObject.SetActive(false);
            TxtNeedFireTips.gameObject.SetActive(false);
            TxtFireNumTips.gameObject.SetActive(false);
            TxtTapToLotteryTips.gameObject.SetActive(false);
            GetRewardButton.interactable = false;

            if (NewbieReward.inst.costChipCongfig == null)
            {
                return;
            }

            // States are tested in order: lottery finished, no draws left, spending target reached
            // (ready to draw), otherwise still in progress. Only the ready state enables the
            // button and the guide hint.
            if (NewbieReward.inst.isLotteryFinish)
            {
                Anim.SetBool("isShow", false);
                FinishImage.gameObject.SetActive(true);
                TxtNextRoomMoreTips.gameObject.SetActive(true);
                TxtNextRoomMoreTips.text = "抽奖次数已用尽";
                HideHintEffect();
            }
            else if(NewbieReward.inst.leftLotteryCount <= 0)
            {
                Anim.SetBool("isShow", false);
                FinishImage.gameObject.SetActive(true);
                TxtNextRoomMoreTips.gameObject.SetActive(true);
                HideHintEffect();
            }
            else if (NewbieReward.inst.needCostChip <= 0)
            {
                Anim.SetBool("isShow", true);
                GetRewardButton.interactable = true;
                TxtTapToLotteryTips.gameObject.SetActive(true);
                RewardImage.gameObject.SetActive(true);

                ProgressBg.gameObject.SetActive(true);
                ProgressImage.gameObject.SetActive(true);
                // The bar is forced full here rather than computed, since the target is already
                // met.
                ProgressImage.fillAmount = 1.0f;

                ShowHintEffect();
            }
            else
            {
                Anim.SetBool("isShow", false);
                TxtNeedFireTips.gameObject.SetActive(true);
                TxtFireNumTips.gameObject.SetActive(true);
                TxtFireNumTips.text = NewbieReward.inst.needFireNum.ToString();

                ProgressBg.gameObject.SetActive(true);
                ProgressImage.gameObject.SetActive(true);
                ProgressImage.fillAmount = GetProgressValue();

                ProgressLightImg.gameObject.SetActive(true);
                // The light marker slides along a 154-unit bar. At fillAmount 0.5 it sits at x =
                // 77, and at 1.0 at x = 154.
                ProgressLightImg.transform.localPosition = new Vector3(154 * ProgressImage.fillAmount, 3, 0);

                HideHintEffect();
            }
        }

        private float GetProgressValue()
        {
            if(NewbieReward.inst.costChipCongfig == null || NewbieReward.inst.costChipCongfig.Count == 0)
            {
                return 0;
            }

            // lotteryNum selects the chip target for the current draw, and the result is chips
            // spent relative to that target. An index outside the list logs both values and
            // returns 0, which leaves the bar empty.
            int index = NewbieReward.inst.lotteryNum;
            if (index >= 0 && index <= NewbieReward.inst.costChipCongfig.Count - 1)
            {
                return (float)(NewbieReward.inst.costChip / NewbieReward.inst.costChipCongfig[index]);
            }
            else
            {
                Debug.LogError($"NewbieReward.inst.costChipCongfig={NewbieReward.inst.costChipCongfig.Count} NewbieReward.inst.lotteryNum={NewbieReward.inst.lotteryNum}");
                return 0;
            }
        }

        private void ShowHintEffect()
        {
            Vector3 target = HintTarget.transform.position;
            // Asks the free-guide hint system to show the click-money-gift hint at HintTarget's
            // world position. HideHintEffect is called in every other state so the hint never
            // lingers.
            FreeGuideHintMgr.SendShowFreeGuideHintEvent(EFreeGuideHintType.ClickMoneyGift, this.gameObject, target, 0.5f, 117.5f);
        }

        private void HideHintEffect()
        {
            FreeGuideHintMgr.SendHideFreeGuideHintEvent(EFreeGuideHintType.ClickMoneyGift);
        }
    }
}
