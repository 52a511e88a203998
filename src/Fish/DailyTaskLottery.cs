/*
 * Lottery window opened from the fifth daily-task box. Start fills eight slots from lucky-reward
 * config ids 1-8 and starts a five-second countdown that claims automatically at zero unless the
 * player presses go first. The claim sends reward level 5. The server's big-reward event carries
 * the item id and starts the flash animation. Eight seconds later the gifts are shown, the window
 * closes and the daily-task panel is told to reload.
 */
namespace Fish
{
    using UnityEngine;
    using UnityEngine.UI;

    public class DailyTaskLottery : WindowBase
    {
        public LoopFlash loopFlash;
        public Image[] icons;
        public Text[] counts;
        public Button btnGo;
        public Text countdown;
        public Text txt;



        private int seconds = 5;
        private void Start()
        {
            for (int i = 0; i < 8; i++)
            {
                var data = Config.GetDailyQuestLucky(i + 1);
                icons[i].sprite = Asset.LoadSprite("atlas_icon", data.icon);
                // A number of zero or less leaves the label blank.
                counts[i].text = data.number > 0 ? data.number.ToString() : "";
            }
            // The first tick comes after one second and then every second, so the label reads 4,
            // 3, 2, 1, 0.
            InvokeRepeating("Countdown", 1, 1f);
        }
        void Countdown()
        {
            seconds--;
            countdown.text = seconds.ToString();
            if (seconds <= 0)
                OnBtnGo();
        }
        private void OnEnable()
        {
            EventCenter.Listen("evt_daily_box_bigreward", OnEvtBigReward);
        }
        private void OnDisable()
        {
            EventCenter.Ignore("evt_daily_box_bigreward", OnEvtBigReward);
        }
        /// <summary>
        /// 点击领取
        /// </summary>
        public void OnBtnGo()
        {
            // Stopping the countdown first keeps a later tick from sending the claim a second
            // time.
            CancelInvoke("Countdown");
            countdown.gameObject.SetActive(false);
            txt.gameObject.SetActive(false);
            btnGo.enabled = false;
            NetSender.SendFishMsg("daily_quest", "reward", "rewardLevel", 5);
        }
        private void OnEvtBigReward(params object[] arr)
        {
            var level = 1;
            var itemId = (int)arr[0];
            // The level is fixed at 1, and Finish runs eight seconds after the flash starts.
            loopFlash.Run(level, itemId, 4, 4, false);
            Invoke("Finish", 8);
        }
        private void Finish()
        {
            GameReward.Inst.ShowReward(ActivityDailyTask.inst.gifts);
            CloseWindow();
            EventCenter.Trigger("evt_daily_task_reload");
        }
    }
}
