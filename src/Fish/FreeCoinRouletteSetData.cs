/*
 * Fills the roulette result screen from ActivityFreeCoin.inst on Start and drives it with a single
 * timer in Update. After 10 s the wheel turns toward a slot chosen from factor. After 30 s the end
 * animations play, the music end is signalled, and the reward popup opens.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Fish {
    public class FreeCoinRouletteSetData : MonoBehaviour {
        public Text textBase;
        public Text textVip;
        public Text textGain;
        public Text textBaseReward;
        public Button startButton;
        public GameObject[] vipFrames;
        public RouletteController rouletteController;

        public GameObject coinFlyEffect;
        public Transform coinFlyDstPos;
        public Animation animationRoulette;
        public Animation animationBottom;

        /// <summary>
        /// One timer drives both steps. isStart stops a new rotation from starting on every frame
        /// after 10 s, and isTiming is cleared before GetReward so the reward fires once.
        /// </summary>
        float timer = 0;
        bool isTiming = false;
        bool isStart = false;
        float delayTime = 30f;



        // Use this for initialization
        void Start() {
            SetText();
            SetVipFrame();
            isTiming = true;
        }

        /// <summary>
        /// The base text shows baseChip times factor, while textBaseReward shows baseChip alone.
        /// For example, baseChip 1000 and factor 5 give 5000 and 1000.
        /// </summary>
        private void SetText() {
            // 设置
            textBase.text = Utils.MoneyFormat(ActivityFreeCoin.inst.baseChip * ActivityFreeCoin.inst.factor, 15);
            textVip.text = Utils.MoneyFormat(ActivityFreeCoin.inst.vipReward, 15);
            textGain.text = Utils.MoneyFormat(ActivityFreeCoin.inst.gain, 15);
            textBaseReward.text = Utils.MoneyFormat(ActivityFreeCoin.inst.baseChip, 15);
        }

        private void SetVipFrame() {
            int index = ActivityFreeCoin.inst.vipLevel;
            vipFrames[index].SetActive(true);
        }

        /// <summary>
        /// Setting isStart means the 10 s timer starts no further rotation, whoever calls this
        /// method.
        /// </summary>
        public void StartRotate() {
            rouletteController.OnStartRotate(GetIndex());
            isStart = true;
        }

        public void GetReward() {
            EndEffect();
            GameReward.Inst.ShowReward(ActivityFreeCoin.inst.rewards, ActivityFreeCoin.inst.msgArtifactAddition);
        }

        //光效
        void EndEffect() {

            // Plays both end animations, signals the music end 1 s later, and finishes with
            // RemoveSelf.
            gameObject.RunAction(GAction.Sequence(
                GAction.CallFunc(() => {
                    animationRoulette.Play("free_coin_roulette_end");
                    animationBottom.Play("free_coin_bottom_panel_roulette_end");
                }),
                GAction.DelayTime(1.0f),
                GAction.CallFunc(() => {
                    EventCenter.Trigger("special_game_music_end", new object[] { "activity_free_coin_bgm" });
                }),
                GAction.RemoveSelf())
                );

        }

        /// <summary>
        /// The 10 s and 30 s checks are independent, so the reward step runs after 30 s whether or
        /// not the rotation has finished.
        /// </summary>
        void Update() {
            if(isTiming) {
                timer += Time.deltaTime;
                if(!isStart &&
                   timer > 10) {
                    StartRotate();
                }
                if(timer > delayTime) {
                    isTiming = false;
                    GetReward();
                }
            }
        }

        /// <summary>
        /// Maps factor to a wheel slot for RouletteController. Factors 100 and 40 have one slot
        /// each, 8 and 0. Each other listed factor has two slots, and Random.Range(0, 2) returns 0
        /// or 1 to pick between them; factor 5, for example, gives 9 or 3. Unlisted factors give
        /// slot 1.
        /// </summary>
        private int GetIndex() {
            int factor = ActivityFreeCoin.inst.factor;
            int index1 = Random.Range(0, 2);
            switch(factor) {
                case 100:
                    return 8;
                case 5:
                    return new int[] { 9, 3 }[index1];
                case 3:
                    return new int[] { 5, 10 }[index1];
                case 1:
                    return new int[] { 6, 11 }[index1];
                case 10:
                    return new int[] { 4, 12 }[index1];
                case 4:
                    return new int[] { 1, 13 }[index1];
                case 2:
                    return new int[] { 2, 14 }[index1];
                case 20:
                    return new int[] { 7, 15 }[index1];
                case 40:
                    return 0;
                default:
                    return 1;
            }
        }
    }
}
