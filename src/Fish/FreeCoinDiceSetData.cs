/*
 * Fills the dice result screen from ActivityFreeCoin.inst on Start: four amounts, the VIP frame
 * and the die face. Start also begins a 30 s timer, and when it runs out GetReward runs. GetReward
 * plays the end animations, signals the end of the music after 1 s through a sequence that ends in
 * RemoveSelf, and shows the reward popup.
 */
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;

namespace Fish {
    public class FreeCoinDiceSetData : MonoBehaviour {
        public Text textBase;
        public Text textDice;
        public Text textVip;
        public Text textGain;
        public GameObject[] vipFrames;
        public DiceController diceController;

        public GameObject coinFlyEffect;
        public Transform coinFlyDstPos;

        public Animation animation_bg;
        public Animation animation_bottom;

        /// <summary>
        /// timer grows only while isTiming is set; Update clears isTiming before calling GetReward,
        /// so the reward fires once.
        /// </summary>
        float timer = 0f;
        bool isTiming = false;
        float delayTime = 30f;

        void Start() {
            SetText();
            SetVipFrame();
            SetDiceFactor();
            isTiming = true;
        }

        /// <summary>
        /// Each amount is formatted by Utils.MoneyFormat with 15 as its second argument.
        /// </summary>
        private void SetText() {
            // 设置
            textBase.text = Utils.MoneyFormat(ActivityFreeCoin.inst.baseChip, 15);
            textDice.text = Utils.MoneyFormat(ActivityFreeCoin.inst.factor, 15);
            textVip.text = Utils.MoneyFormat(ActivityFreeCoin.inst.vipReward, 15);
            textGain.text = Utils.MoneyFormat(ActivityFreeCoin.inst.gain, 15);
        }

        private void SetVipFrame() {
            // vipLevel is used directly as an index, so vipFrames needs an entry for every level
            // received, including 0.
            int index = ActivityFreeCoin.inst.vipLevel;
            vipFrames[index].SetActive(true);
        }

        private void SetDiceFactor() {
            // factor also serves as the die face, so values outside 1 to 6 show face 1.
            diceController.SetAngel(ActivityFreeCoin.inst.factor);
        }

        public void GetReward() {
            EndEffect();
            GameReward.Inst.ShowReward(ActivityFreeCoin.inst.rewards, ActivityFreeCoin.inst.msgArtifactAddition);
        }

        /// <summary>
        /// Counts real frame time. Thirty seconds after Start, GetReward runs without any input.
        /// </summary>
        void Update() {
            if(isTiming) {
                timer += Time.deltaTime;
                if(timer > delayTime) {
                    isTiming = false;
                    GetReward();
                }
            }
        }

        void EndEffect() {
            gameObject.RunAction(GAction.Sequence(
                GAction.CallFunc(() => {
                    animation_bg.Play("free_coin_dice_bg_end");
                    animation_bottom.Play("free_coin_bottom_panel_dice_end");
                }),
                GAction.DelayTime(1.0f),
                GAction.CallFunc(() => {
                    EventCenter.Trigger("special_game_music_end", new object[] { "activity_free_coin_bgm" });
                }),
                GAction.RemoveSelf())
                );
        }
    }
}
