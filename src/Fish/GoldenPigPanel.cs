/*
 * Title panel showing one lottery pool value from the GoldenPig singleton. Start picks a pool slot
 * from the room, and each pig_lottery_pool event rereads that slot into the roller. A
 * pig_hide_title event plays the hide animation, then three seconds later asks the task title
 * system to hide this title. Disabling the panel sets goldPigState to -1 and clears inGoldenPig,
 * so GoldenPigView's ShowPanel raises no title afterwards.
 */
using TMPro;
using UnityEngine;

namespace Fish
{
    public class GoldenPigPanel : GameTaskBaseTitle
    {
        public TextMeshProUGUI textPool;

        public Animator ani;

        public long numberList;

        public UIRollPool fntPool;
        
        private int roomId;

        private int index;

        void Start()
        {
            // Integer division drops the last four digits, so a room id of 280021234 gives 28002.
            roomId = Game.roomId / 10000;
            // Room 28002 uses pool slot 0, 28003 uses slot 1, and any other room uses slot 2;
            // index keeps the slot for later pool events.
            if (roomId == 28002)
            {
                textPool.text = GoldenPig.inst.coLotteryPool[0];
                fntPool.Init(long.Parse(GoldenPig.inst.coLotteryPool[0]));
                index = 0;
            }
            else if (roomId == 28003)
            {
                index = 1;
                fntPool.Init(long.Parse(GoldenPig.inst.coLotteryPool[1]));
            }
            else
            {
                index = 2;
                fntPool.Init(long.Parse(GoldenPig.inst.coLotteryPool[2]));
            }
        }

        void OnEnable()
        {
            ListenEvent();
            EventCenter.Listen("pig_lottery_pool", OnEventGoldenLotteryPool);
            EventCenter.Listen("pig_hide_title", OnEventGoldenHideTitle);
        }

        void OnDisable()
        {
            IgnoreEvent();
            GoldenPig.inst.inGoldenPig = false;
            GoldenPig.inst.goldPigState = -1;
            EventCenter.Ignore("pig_lottery_pool", OnEventGoldenLotteryPool);
            EventCenter.Ignore("pig_hide_title", OnEventGoldenHideTitle);
        }

        private void OnEventGoldenLotteryPool(params object[] arr)
        {
            // long.Parse throws if the stored pool string is not a number.
            numberList = long.Parse(GoldenPig.inst.coLotteryPool[index]);
            fntPool.Set(numberList);
        }

        private void OnEventGoldenHideTitle(params object[] arr)
        {
            ani.Play("pig_title_hide", 0, 0f);
            Invoke("DelayHideTitle", 3f);
            CancelInvoke("RefreshPool");
        }

        public void OnBtnShowIntro()
        {
            EventCenter.Trigger("game_pig_intro");
        }

        private void DelayHideTitle()
        {
            EventCenter.Trigger("EVT_TASK_TITLE_HIDE", "ui_golden_pig", "pig_title");
        }
    }
}
