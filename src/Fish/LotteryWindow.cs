/*
 * Runs the lottery window: it shows the prize pool, the seven grade tabs and six prize cards,
 * sends a draw request, then runs the card-picking round. Start fills the prize-name table and
 * wires the tabs, and CheckLotteryGrade turns on the tab for the reached grade, whose handler
 * builds the pane. A "lottery_result" event stores the winning grade and prize and, after 1.75 s,
 * opens a ten-second pick. A tap or AiSelectCard flips the chosen card, OnAfterCardAction reveals
 * the rest, and CountDown2 or OnBtnLotteryEnd spawns the result card and closes. countTime,
 * selectCardIndex, luckyGrade and luckyPrize carry state between these timed steps.
 */
using DG.Tweening;
using Fish;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace Fish {
    public class LotteryWindow : WindowBase {
        public TextMeshProUGUI poolText;
        public Button mainButton;
        public Text mainBtnText;
        public TextMeshProUGUI textHigher;

        public GameObject groupContinue;
        public GameObject groupUnenough;

        public static GameObject card1;

        public static GameObject card2;

        public static GameObject card3;

        public static GameObject card4;

        public static GameObject card5;

        public static GameObject card6;

        public GameObject[] cardArr = new GameObject[6];

        public Toggle toggle1;

        public Toggle toggle2;

        public Toggle toggle3;

        public Toggle toggle4;

        public Toggle toggle5;

        public Toggle toggle6;

        public Toggle toggle7;

        public static Text toggleText1;

        public static Text toggleText2;

        public static Text toggleText3;

        public static Text toggleText4;

        public static Text toggleText5;

        public static Text toggleText6;

        public Text[] toggleTextArr = new Text[6];

        public TextMeshProUGUI curLotteryName;

        public Slider poolSlide;

        public Text poolSlideText;

        public Slider fishSlide;

        public Text fishSlideText;

        public Text lotteryCount;

        /// <summary>
        /// Seconds left in the running countdown; CountDown and CountDown2 step it down once per
        /// second.
        /// </summary>
        private float countTime = 10;

        public Button btnContinue;

        public static LotteryCard cardBtn1;

        public static LotteryCard cardBtn2;

        public static LotteryCard cardBtn3;

        public static LotteryCard cardBtn4;

        public static LotteryCard cardBtn5;

        public static LotteryCard cardBtn6;

        public LotteryCard[] cardBtnArr = new LotteryCard[6];

        /// <summary>
        /// 1-based slot of the card that shows the win, set by a tap or by AiSelectCard and read by
        /// OnShowOtherCard.
        /// </summary>
        private int selectCardIndex;

        public ScrollRect tabScrollRect;

        public Animator animator;

        private static AnimatorStateInfo info;

        public static int evtId;

        /// <summary>
        /// Maps a prize item id, as the string form of Config.GetLotterPrize, to a Config.Str key.
        /// ShowLotteryPane throws KeyNotFoundException for a prize id missing here. Start clears it
        /// before the Add calls, so a second window does not hit duplicate keys.
        /// </summary>
        public static Dictionary<string, string> _nameDic = new Dictionary<string, string>();


        /// <summary>
        /// Config.Str keys for each grade's tab and title, keyed 1 to 7 to match the grades from
        /// Lottery.inst.GetCurLotteryGrade.
        /// </summary>
        public Dictionary<int, string> lotteryNameStr = new Dictionary<int, string>() {
            { 1, "string_putongchoujiang"},
            { 2, "string_qingtongchoujiang"},
            { 3, "string_baiyinchoujiang"},
            { 4, "string_huangjinchoujiang"},
            { 5, "string_baijinchoujiang"},
            { 6, "string_zhizunchoujiang"},
            { 7, "string_longgongchoujiang"},
        };

        /// <summary>
        /// luckyGrade and luckyPrize hold the winning grade and slot ("prize1" to "prize6") from
        /// the last lottery_result event.
        /// </summary>
        private int luckyGrade = 2;
        private string luckyPrize = "prize2";

        /// <summary>
        /// Untranslated main-button label set by ShowLotteryPane; OnBtnLottery switches on it, so
        /// each literal must match a case there.
        /// </summary>
        private string mainBtnTextStr = "";


        /// <summary>
        /// The tab loop reads seven entries of toggleTextArr and lotteryNameStr keys 1 to 7.
        /// CheckLotteryGrade runs last because turning a toggle on fires its listener, which needs
        /// the names and labels already in place.
        /// </summary>
        private void Start() {
            _nameDic.Clear();
            _nameDic.Add("101", "string_jinbi");
            _nameDic.Add("102", "string_zuanshi");
            _nameDic.Add("103", "string_xunzhang");
            _nameDic.Add("104", "string_xunzhang");
            _nameDic.Add("3106", "string_jiguang1");
            _nameDic.Add("3107", "string_jiguang2");
            _nameDic.Add("3108", "string_jiguang3");
            _nameDic.Add("3109", "string_jiguang4");
            _nameDic.Add("3104", "string_kuangbao");
            _nameDic.Add("3110", "string_hedan");
            _nameDic.Add("3126", "string_chaojihedan");
            for (int i = 0; i < 7; i++) {
                toggleTextArr[i].text = Config.Str(lotteryNameStr[i + 1]);
            }
            lotteryCount.gameObject.SetActive(false);
            btnContinue.gameObject.SetActive(false);
            toggle1.onValueChanged.AddListener(OnToggleValueChanged1);
            toggle2.onValueChanged.AddListener(OnToggleValueChanged2);
            toggle3.onValueChanged.AddListener(OnToggleValueChanged3);
            toggle4.onValueChanged.AddListener(OnToggleValueChanged4);
            toggle5.onValueChanged.AddListener(OnToggleValueChanged5);
            toggle6.onValueChanged.AddListener(OnToggleValueChanged6);
            toggle7.onValueChanged.AddListener(OnToggleValueChanged7);
            CheckLotteryGrade();
        }


        /// <summary>
        /// Setting isOn raises onValueChanged, which loads that grade's pane. Unity raises no event
        /// if the tab is already on. A grade outside 1 to 7 selects nothing.
        /// </summary>
        private void CheckLotteryGrade() {
            switch (Lottery.inst.GetCurLotteryGrade(Lottery.inst.lotteryPool)) {
                case 1:
                    toggle1.isOn = true;
                    break;
                case 2:
                    toggle2.isOn = true;
                    break;
                case 3:
                    toggle3.isOn = true;
                    break;
                case 4:
                    toggle4.isOn = true;
                    break;
                case 5:
                    toggle5.isOn = true;
                    break;
                case 6:
                    toggle6.isOn = true;
                    break;
                case 7:
                    toggle7.isOn = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Builds the pane for the tab's grade. Below Lottery.lotteryNeedFish caught fish it shows
        /// fish progress, e.g. 30 of 50 gives slider 0.6 and "30/50". Otherwise a tab below the
        /// reached grade only offers to go back to it. A tab above shows pool progress toward its
        /// own threshold. The reached tab shows progress toward the next grade and arms the draw
        /// label.
        /// </summary>
        private void ShowLotteryPane(int grade) {
            poolText.text = Utils.GetGainNumberString(Lottery.inst.lotteryPool);
            int curLotteryGrade = Lottery.inst.GetCurLotteryGrade(Lottery.inst.lotteryPool);
            animator.Play("lottery_show_card", 0, 0f);

            if (Lottery.inst.lotteryFishNum < Lottery.lotteryNeedFish) {
                groupUnenough.gameObject.SetActive(true);
                groupContinue.gameObject.SetActive(false);
                textHigher.gameObject.SetActive(false);
                fishSlide.value = Lottery.inst.lotteryFishNum * 1f / Lottery.lotteryNeedFish;
                fishSlideText.text = Lottery.inst.lotteryFishNum + "/" + Lottery.lotteryNeedFish;
                mainButton.gameObject.SetActive(true);
                mainBtnTextStr = "查看奖金鱼";
                mainBtnText.text = Config.Str("string_chakanjiangjinyu");
            }
            else {
                groupUnenough.gameObject.SetActive(false);
                mainButton.gameObject.SetActive(true);
                if (grade < curLotteryGrade) {
                    groupContinue.gameObject.SetActive(false);
                    textHigher.gameObject.SetActive(true);
                    mainBtnTextStr = "前往抽奖";
                    mainBtnText.text = Config.Str("string_qianwangchoujiang");
                }
                else if (grade > curLotteryGrade) {
                    groupContinue.gameObject.SetActive(true);
                    textHigher.gameObject.SetActive(false);
                    mainBtnTextStr = "查看奖金鱼";
                    mainBtnText.text = Config.Str("string_chakanjiangjinyu");
                    curLotteryName.text = Config.Str(lotteryNameStr[grade]);
                    poolSlideText.text = Lottery.inst.lotteryPool + "/" + Lottery.inst.GetCurGradeThreshold(grade);
                    poolSlide.value = Lottery.inst.lotteryPool * 1f / Lottery.inst.GetCurGradeThreshold(grade);
                }
                else {
                    groupContinue.gameObject.SetActive(true);
                    textHigher.gameObject.SetActive(false);
                    mainBtnTextStr = "点击抽奖";
                    mainBtnText.text = Config.Str("string_dianjichoujiang");
                    curLotteryName.text = Config.Str(lotteryNameStr[curLotteryGrade]);
                    // At the reached grade the bar measures toward grade + 1, e.g. pool 3000
                    // against a threshold of 5000 shows "3000/5000" and 0.6.
                    poolSlideText.text = Lottery.inst.lotteryPool + "/" + Lottery.inst.GetCurGradeThreshold(curLotteryGrade + 1);
                    poolSlide.value = Lottery.inst.lotteryPool * 1f / Lottery.inst.GetCurGradeThreshold(curLotteryGrade + 1);
                }
            }


            Config.GetLottery(grade);
            // Card i shows slot "prize" + (i + 1) of this grade: its amount, its name via _nameDic
            // and its icon from atlas_icon. Each card needs children named num, name and icon.
            for (int i = 0; i < cardArr.Length; i++) {
                cardArr[i].transform.Find("num").GetComponent<Text>().text = Utils.GetGainNumberString(Config.GetLotteryPrizeNum(grade, "prize" + (i + 1)));
                cardArr[i].transform.Find("name").GetComponent<TextMeshProUGUI>().text = Config.Str(_nameDic[Config.GetLotterPrize(grade, "prize" + (i + 1)).ToString()]);
                cardArr[i].transform.Find("icon").GetComponent<Image>().sprite = Asset.LoadSprite("atlas_icon", Config.GetLotteryPrizeIcon(grade, "prize" + (i + 1)));
                Config.GetLotterPrize(grade, "prize" + (i + 1));
            }
        }


        public void OnToggleValueChanged1(bool isOn) {
            OnToggleValueChange(isOn, 1);
        }

        public void OnToggleValueChanged2(bool isOn) {
            OnToggleValueChange(isOn, 2);
        }

        public void OnToggleValueChanged3(bool isOn) {
            OnToggleValueChange(isOn, 3);
        }

        public void OnToggleValueChanged4(bool isOn) {
            OnToggleValueChange(isOn, 4);
        }

        public void OnToggleValueChanged5(bool isOn) {
            OnToggleValueChange(isOn, 5);
        }
        public void OnToggleValueChanged6(bool isOn) {
            OnToggleValueChange(isOn, 6);
        }
        public void OnToggleValueChanged7(bool isOn) {
            OnToggleValueChange(isOn, 7);
        }

        /// <summary>
        /// Shared handler for a 1-based tab grade. When the tab turns on, it loads the pane. It
        /// then tweens the tab strip over 0.2 s to its right end for grades 5 to 7, or to its left
        /// end for 1 to 4. The label font turns yellow when on and blue when off.
        /// </summary>
        private void OnToggleValueChange(bool isOn, int index) {
            if (isOn) {
                ShowLotteryPane(index);
                if (index >= 5) {
                    tabScrollRect.DOHorizontalNormalizedPos(1f, 0.2f, false);
                }
                else {
                    tabScrollRect.DOHorizontalNormalizedPos(0f, 0.2f, false);
                }
                toggleTextArr[index - 1].font = Asset.LoadFnt("fnt_btn_yellow", "fnt");
            }
            else {
                toggleTextArr[index - 1].font = Asset.LoadFnt("fnt_tab_blue", "fnt");
            }
        }

        /// <summary>
        /// Paired with OnDisable so a hidden window gets no draw results or card taps.
        /// </summary>
        private void OnEnable() {
            EventCenter.Listen("lottery_result", OnEvtLotteryTask);
            EventCenter.Listen("evt_lottery_card_btn", OnEvtLotteryCardBtn);
        }

        private void OnDisable() {
            EventCenter.Ignore("lottery_result", OnEvtLotteryTask);
            EventCenter.Ignore("evt_lottery_card_btn", OnEvtLotteryCardBtn);
        }

        /// <summary>
        /// arr[1] is the reward, and level + 1 gives the grade used by the Config lookups.
        /// Registers a property event for the prize amount and item and plays the draw animation.
        /// It sets isTouch on every card until WaitingLotteryPlay clears it 1.75 s later.
        /// </summary>
        private void OnEvtLotteryTask(params object[] arr) {
            int errorCode = (int)arr[0];
            MsgLotteryTask.Reward reward = (MsgLotteryTask.Reward)arr[1];
            int index = (int)arr[2];
            luckyGrade = reward.level + 1;
            luckyPrize = reward.prize;
            evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(25f, Config.GetLotteryPrizeNum(luckyGrade, luckyPrize), Config.GetLotterPrize(luckyGrade, luckyPrize));
            animator.Play("lottery_play2", 0, 0f);

            for (int i = 0; i < cardBtnArr.Length; i++) {
                cardBtnArr[i].isTouch = true;
            }
            Invoke("WaitingLotteryPlay", 1.75f);
        }


        /// <summary>
        /// Shows "10", clears isTouch and starts CountDown after 1 s, repeating every second.
        /// countTime is not reset here and starts from its value of 10 on a fresh window.
        /// </summary>
        private void WaitingLotteryPlay() {
            lotteryCount.text = "10";
            lotteryCount.gameObject.SetActive(true);

            for (int i = 0; i < cardBtnArr.Length; i++) {
                cardBtnArr[i].isTouch = false;
            }

            InvokeRepeating("CountDown", 1f, 1f);
        }

        /// <summary>
        /// arr[0] is the tapped card's 1-based slot. It sets isTouch on all cards again and stops
        /// the pick countdown. The tapped card flips to the winning prize, and the others are
        /// revealed 1 s later.
        /// </summary>
        private void OnEvtLotteryCardBtn(params object[] arr) {

            for (int i = 0; i < cardBtnArr.Length; i++) {
                cardBtnArr[i].isTouch = true;
            }
            selectCardIndex = (int)arr[0];
            CancelInvoke("CountDown");
            lotteryCount.gameObject.SetActive(false);
            LotteryCard card = cardBtnArr[selectCardIndex - 1];
            card.SetCardButtonInfo(luckyGrade, luckyPrize);
            card.ShowCardFlip(true);
            Invoke("OnAfterCardAction", 1f);
        }

        /// <summary>
        /// Resets countTime to 10 and reveals the other cards. CountDown2 starts after 2 s, so its
        /// ticks show 9 through 1 and it closes at about 11 s unless the continue button does it
        /// first.
        /// </summary>
        private void OnAfterCardAction() {
            countTime = 10;
            lotteryCount.text = countTime.ToString();
            OnShowOtherCard(null);
            InvokeRepeating("CountDown2", 2f, 1f);
            lotteryCount.gameObject.SetActive(true);
            btnContinue.gameObject.SetActive(true);
        }

        /// <summary>
        /// Shows each of the six prizes once. The card in the winning slot takes the chosen slot's
        /// prize, and the others keep their own. Example: with card 2 picked and luckyPrize
        /// "prize5", card 5 shows prize2, and cards 1, 3, 4 and 6 show their own slots.
        /// </summary>
        private void OnShowOtherCard(object param) {
            for (int i = 1; i <= cardBtnArr.Length; i++) {
                LotteryCard card = cardBtnArr[i - 1];
                if (card.cardIndex != selectCardIndex) {
                    if (("prize" + i) == luckyPrize) {
                        card.SetCardButtonInfo(luckyGrade, "prize" + selectCardIndex);
                        card.ShowCardFlip(false);
                    }
                    else {
                        card.SetCardButtonInfo(luckyGrade, "prize" + i);
                        card.ShowCardFlip(false);
                    }
                }
            }
        }

        /// <summary>
        /// Opens the fish book, reselects the reached tab, or draws. Below grade 7, a message box
        /// first names the next grade and the pool still needed: a threshold of 8000 minus a pool
        /// of 6500 gives 1500. The box gets NetSender.LotteryTask as its callback. At grade 7 the
        /// request is sent at once.
        /// </summary>
        public void OnBtnLottery() {
            string key = mainBtnTextStr;
            switch (key) {
                case "查看奖金鱼":
                    Asset.LoadPrefab(transform.parent, "ui_game", "fish_book");
                    break;
                case "前往抽奖":
                    CheckLotteryGrade();
                    break;
                case "点击抽奖":
                    int grade = Lottery.inst.GetCurLotteryGrade(Lottery.inst.lotteryPool);
                    long value = Lottery.inst.GetCurGradeThreshold(grade + 1) - Lottery.inst.lotteryPool;
                    if (grade < 7) {
                        MessageBox.Inst.Show(
                            NetSender.LotteryTask, null,
                            string.Format(Config.Str("string_choujiangtishi"), Config.Str(lotteryNameStr[grade + 1]), value)
                        );
                    }
                    else {
                        NetSender.LotteryTask();
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// From 10, the ticks show 9 down to 1. The tick after showing 1, about ten seconds in,
        /// picks a card for the player and cancels itself.
        /// </summary>
        private void CountDown() {
            if (countTime > 1) {
                countTime--;
                lotteryCount.text = countTime.ToString();
            }
            else {
                AiSelectCard();
                lotteryCount.gameObject.SetActive(false);
                CancelInvoke("CountDown");
            }
        }

        /// <summary>
        /// On expiry it stops, spawns the lottery_card prefab under UI.view with the winning grade
        /// and prize, and closes.
        /// </summary>
        private void CountDown2() {
            if (countTime > 1) {
                countTime--;
                lotteryCount.text = countTime.ToString();
            }
            else {
                CancelInvoke("CountDown2");
                lotteryCount.gameObject.SetActive(false);
                LotteryCard card = Asset.LoadPrefab<LotteryCard>(UI.view, "ui_lottery", "lottery_card");
                card.SetCardData(luckyGrade, luckyPrize);
                CloseWindow();
            }
        }


        /// <summary>
        /// Random.Range with int bounds returns 0 to 5, stored 1-based in selectCardIndex. The card
        /// flips to the winning prize, and the rest are revealed after 3 s rather than 1 s.
        /// </summary>
        private void AiSelectCard() {
            for (int i = 0; i < cardBtnArr.Length; i++) {
                cardBtnArr[i].isTouch = true;
            }
            int selectedIndex = Random.Range(0, cardArr.Length);
            LotteryCard card = cardBtnArr[selectedIndex];
            selectCardIndex = selectedIndex + 1;
            card.SetCardButtonInfo(luckyGrade, luckyPrize);
            CancelInvoke("CountDown");
            lotteryCount.gameObject.SetActive(false);
            card.ShowCardFlip(true);
            Invoke("OnAfterCardAction", 3.0f);
        }

        public void OnBtnClose() {
            CloseWindow();
        }

        /// <summary>
        /// Cancels CountDown2 so the timed close cannot spawn a second result card.
        /// </summary>
        public void OnBtnLotteryEnd() {
            CancelInvoke("CountDown2");
            LotteryCard card = Asset.LoadPrefab<LotteryCard>(UI.view, "ui_lottery", "lottery_card");
            card.SetCardData(luckyGrade, luckyPrize);
            CloseWindow();
        }
    }
}
