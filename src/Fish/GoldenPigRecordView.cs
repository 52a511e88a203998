/*
 * Golden-pig record view. Start asks the server for the lottery record, and the reply event fills
 * the three pool counters, the champion row and a freshly cleared list of record rows. A separate
 * pool event updates only the three counters, parsing them from GoldenPig.inst strings. Three
 * buttons enter fixed game rooms and one opens the rules popup. Listeners exist only while the
 * component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class GoldenPigRecord : MonoBehaviour
    {
        public UIRollPool pool1;
        public UIRollPool pool2;
        public UIRollPool pool3;
        public GoldenPigRecordItem champion;
        public UIScrollView scrollView;

        private void Start()
        {
            NetSender.SendFishMsg("game", "get_golden_pig_lottery_record");
        }
        private void OnEnable()
        {
            EventCenter.Listen("golden_pig_record", OnEvtGoldenPigRecord);
            EventCenter.Listen("pig_lottery_pool", OnEvtGoldenPigPool);
        }
        private void OnDisable()
        {
            EventCenter.Ignore("golden_pig_record", OnEvtGoldenPigRecord);
            EventCenter.Ignore("pig_lottery_pool", OnEvtGoldenPigPool);
        }
        private void OnEvtGoldenPigRecord(params object[] arr)
        {
            var d = (MsgAuPigBossUpdate)arr[0];

            // lotteryPool must hold at least three entries; pool1 to pool3 map to indexes 0 to 2.
            pool1.Init(d.lotteryPool[0]);
            pool2.Init(d.lotteryPool[1]);
            pool3.Init(d.lotteryPool[2]);
            champion.Init(d.highestRecord);

            scrollView.Clear();
            for (int i = 0, count = d.recordList.Count; i < count; i++)
            {
                var itemData = d.recordList[i];
                var itemView = scrollView.Copy(i).GetComponent<GoldenPigRecordItem>();
                itemView.Init(itemData);
            }
        }
        private void OnEvtGoldenPigPool(params object[] arr)
        {
            // All three values are parsed before any Set, so text that is not an integer throws
            // before any counter changes.
            var p1 = long.Parse(GoldenPig.inst.coLotteryPool[0]);
            var p2 = long.Parse(GoldenPig.inst.coLotteryPool[1]);
            var p3 = long.Parse(GoldenPig.inst.coLotteryPool[2]);
            pool1.Set(p1);
            pool2.Set(p2);
            pool3.Set(p3);
        }

        public void OnBtn30()
        {
            Logic.EnterGameRoom(28002, false);
        }
        public void OnBtn300()
        {
            Logic.EnterGameRoom(28003, false);
        }
        public void OnBtn800()
        {
            Logic.EnterGameRoom(28005, false);
        }
        public void OnBtnRule()
        {
            UIPopup.Load("ui_activity_golden_pig", "rules");
        }
    }
}
