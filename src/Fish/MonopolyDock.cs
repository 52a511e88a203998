/*
 * Drives a dock widget that shows spin-bar progress and the count of item 3564, refreshing it when
 * the monopoly info, monopoly item change or item info events fire. Start paints it once from
 * MonopolyData and subscribes. It also points the static itemDrop hook at SetOnPositionEffect, so
 * flying MonopolyItem icons replay the drop effect as they land, and asks the server for the
 * monopoly map. Each frame Update counts down the shared MonopolyData.activityLeftSecond and, once
 * it reaches -1, raises the activity-over event and requests new activity data a single time.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class MonopolyDock : MonoBehaviour
    {
        public Image slider;
        public Text leftSpin;
        public Text percent;
        public GameObject compass;

        /// <summary>
        /// Static hook assigned in Start; MonopolyItem invokes it as each icon lands, so it reaches
        /// whichever dock ran Start last.
        /// </summary>
        public static monopolyItemDrop itemDrop;
        public delegate void monopolyItemDrop();
        public GameObject DropEffect;

        /// <summary>
        /// Latches when the countdown ends, so the over event and the new_activity request go out
        /// once per dock instance.
        /// </summary>
        private bool isActivityOver = false;
        void Start()
        {
            // Called with null so the bar and texts are painted before any event arrives; the null
            // check below then returns before spawning drops.
            OnEvtMonopolyInfo(null);
            EventCenter.Listen("evt_monopoly_info", OnEvtMonopolyInfo);
            EventCenter.Listen("evt_monopoly_item_change", OnEvtMonopolyItemChange);
            EventCenter.Listen("item_info_chg", OnEventItemChange);

            itemDrop = SetOnPositionEffect;
            NetSender.SendFishMsg("game", "monopoly_map");
        }

        void OnDestroy()
        {
            EventCenter.Ignore("evt_monopoly_info", OnEvtMonopolyInfo);
            EventCenter.Ignore("evt_monopoly_item_change", OnEvtMonopolyItemChange);
            EventCenter.Ignore("evt_monopoly_item_change", OnEvtMonopolyItemChange);
            EventCenter.Ignore("item_info_chg", OnEventItemChange);
        }

        private void OnEvtMonopolyInfo(params object[] arr)
        {
            // Both operands are cast to float before dividing so the ratio is not truncated; e.g.
            // 3 of 10 gives 0.3, shown below as "30%".
            slider.fillAmount = (float)(MonopolyData.spinBarValue) / (float)(MonopolyData.spinBarTotal);
            leftSpin.text = leftSpin.text = HandlerPlayerProperty.inst.GetItemCount(3564).ToString();
            // The clamp keeps the label within 0 to 100 even if the stored value exceeds the
            // total.
            percent.text = Mathf.Clamp((int)(slider.fillAmount * 100f), 0, 100) + "%";
            
            
            if (arr == null || arr.Length == 0)
                return;

            MsgMonopolyInfo msg = (MsgMonopolyInfo)arr[0];

            // Only a message with a positive fishId spawns flying drops; the property event is
            // registered with drop_count, and its id is passed to MonopolyItem, which triggers it
            // when the animation ends.
            if (msg.fishId > 0)
            {
                int propEvtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(30, msg.drop_count, 3564);
                MonopolyItem item = Asset.LoadPrefab<MonopolyItem>(UI.view, "ui_monopoly", "monopoly_item");
                item.Init(propEvtId, transform.parent, msg.drop_count, msg.fishId);
            }
        }

        //虽然可以和上面的监听公用, 但是现在没有传有效参数，由于只用了一次就单独取出来了
        void OnEventItemChange(params object[] arr)
        {
            slider.fillAmount = (float)(MonopolyData.spinBarValue) / (float)(MonopolyData.spinBarTotal);
            leftSpin.text = leftSpin.text = HandlerPlayerProperty.inst.GetItemCount(3564).ToString();
            percent.text = Mathf.Clamp((int)(slider.fillAmount * 100f), 0, 100) + "%";
        }

        private void OnEvtMonopolyItemChange(params object[] arr)
        {
            slider.fillAmount = (float)(MonopolyData.spinBarValue) / (float)(MonopolyData.spinBarTotal);
            leftSpin.text = leftSpin.text = HandlerPlayerProperty.inst.GetItemCount(3564).ToString();
            percent.text = Mathf.Clamp((int)(slider.fillAmount * 100f), 0, 100) + "%";
        }

        public void OnBtnMonopoly()
        {
            BI.Inst.ReportBiJustOnce(120212);

            PopTop.Show("ui_monopoly", "monopoly");

        }

        void SetOnPositionEffect()
        {
            // Deactivating first makes the effect restart on every call, even while it is still
            // active from a previous drop.
            DropEffect.SetActive(false);
            DropEffect.SetActive(true);
        }

        void Update()
        {
            if (isActivityOver)
                return;

            MonopolyData.activityLeftSecond -= Time.deltaTime;

            // The threshold is -1, so the activity ends one second after the counter crosses zero.
            if (MonopolyData.activityLeftSecond <= -1)
            {
                isActivityOver = true;
                EventCenter.Trigger("monopoly_activity_over");
                NetSender.SendFishMsg("game", "new_activity");
            }
        }
    }
}
