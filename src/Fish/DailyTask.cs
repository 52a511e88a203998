/*
 * Drives the daily-task panel. On start it requests quest data from the server, wires five reward
 * toggles and plays a one-shot grow-and-fly animation on the big prize image. While the component
 * is enabled, server replies arrive as events. The show event rebuilds the task list and the
 * activity bar, and the reload and box-reward events redraw the five boxes from
 * ActivityDailyTask.inst.rewardStatue. Toggle clicks either claim a box whose status is 1 or show
 * its tip. Update turns every toggle off after a mouse release that no toggle handled.
 */
namespace Fish
{
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;

    public class DailyTask : MonoBehaviour
    {
        public UIScrollView scrooView;
        public Text activeValue;
        public Slider slider;
        public ToggleGroup toggleGroup;
        public Toggle[] toggles;
        public GameObject[] bubbles;
        public Image[] boxes;
        public GameObject[] tips;
        public Image bigPrize;

        /// <summary>
        /// Set by OnToggle and read and cleared by Update on the next left-button release, so a
        /// click that changed a toggle does not also close the open tips.
        /// </summary>
        private bool anyTogglesClicked = false;

        /// <summary>
        /// A status of 1 claims the box. Boxes 0-3 send reward level index+1 (box 2 sends level 3),
        /// and box 4 opens the lottery popup instead. Any other status shows that box's tip while
        /// the toggle is on, and switching the toggle off hides it.
        /// </summary>
        private void OnToggle(int index, bool isOn)
        {
            anyTogglesClicked = true;
            if (isOn)
            {
                if (ActivityDailyTask.inst.rewardStatue[index] == 1)
                {
                    if (index < 4) NetSender.SendFishMsg("daily_quest", "reward", "rewardLevel", (index + 1));
                    else UIPopup.Load("ui_activity_daily_task", "lottery");
                }
                else
                    tips[index].SetActive(true);
            }
            else tips[index].SetActive(false);
        }
        private void Update()
        {
            // A release with no toggle change in between closes every toggle, which hides its tip
            // through OnToggle.
            if (Input.GetMouseButtonUp(0))
            {
                if (anyTogglesClicked)
                {
                    anyTogglesClicked = false;
                }
                else
                {
                    toggleGroup.SetAllTogglesOff();
                }
            }
        }
        private void Start()
        {
            NetSender.SendFishMsg("daily_quest", "update");
            // Indexes 0-4 must exist in toggles, tips, boxes and bubbles. Copying i into index
            // gives each listener its own value; capturing i directly would make every listener
            // see 5.
            for (int i = 0; i < 5; i++)
            {
                int index = i;
                toggles[index].onValueChanged.AddListener((bool value) => { OnToggle(index, value); });
            }
            // Pulses three times between scale 1.1 and 1, then shrinks to 0.1 while moving to
            // (285, -168) at the same time, then hides; this runs once per Start.
            bigPrize.gameObject.RunAction(GAction.Sequence(
                    GAction.ScaleTo(0.5f, 1.1f, 1.1f), GAction.ScaleTo(0.5f, 1f, 1f),
                    GAction.ScaleTo(0.5f, 1.1f, 1.1f), GAction.ScaleTo(0.5f, 1f, 1f),
                    GAction.ScaleTo(0.5f, 1.1f, 1.1f), GAction.Spawn(GAction.ScaleTo(0.75f, 0.1f, 0.1f), GAction.MoveTo(0.75f, new Vector3(285, -168))),
                    GAction.Hide()
                ));
        }

        private void OnEnable()
        {
            EventCenter.Listen("evt_daily_task_reload", OnEvtRefresh);
            EventCenter.Listen("evt_daily_task_show_mainview", OnEvtShow);
            EventCenter.Listen("evt_daily_task_box_getreward", OnEvtGetReward);
        }
        private void OnDisable()
        {
            EventCenter.Ignore("evt_daily_task_reload", OnEvtRefresh);
            EventCenter.Ignore("evt_daily_task_show_mainview", OnEvtShow);
            EventCenter.Ignore("evt_daily_task_box_getreward", OnEvtGetReward);
        }
        private void OnEvtRefresh(params object[] arr)
        {
            Refresh();
        }
        private void OnEvtShow(params object[] arr)
        {
            // Rows are rebuilt from scratch, and each row's entry animation is delayed by 0.05 s
            // per index so the rows slide in one after another.
            scrooView.Clear();
            for (int i = 0, count = ActivityDailyTask.inst.items.Count; i < count; i++)
            {
                var go = scrooView.Copy(i).GetComponent<DailyTaskItem>();
                go.animDelay = i * 0.05f;
                go.SetData(ActivityDailyTask.inst.items[i]);
            }
            activeValue.text = ActivityDailyTask.inst.activeValue.ToString();
            // The bar's full scale is the active value configured for reward level 5.
            slider.value = CaclPercent(ActivityDailyTask.inst.activeValue, Config.GetDailyQuestReward(5).active_value);
            Refresh();
        }
        /// <summary>
        /// Scales value/sum by a tier factor chosen from the raw value, then by 1.1. Example: value
        /// 40 and sum 120 give 0.333 × 0.7 × 1.1 ≈ 0.257. Values above 110 skip the tier and get
        /// only the 1.1 factor. A sum of zero yields infinity or NaN.
        /// </summary>
        float CaclPercent(float value, float sum)
        {
            float p = value / sum;
            if (value <= 25)
                p *= 0.55f;
            else if (value <= 50)
                p *= 0.7f;
            else if (value <= 75)
                p *= 0.82f;
            else if (value <= 100)
                p *= 0.86f;
            else if (value <= 110)
                p *= 0.94f;
            p *= 1.1f;
            return p;
        }
        private void OnEvtGetReward(params object[] arr)
        {
            Refresh();
            // Refresh runs first, so the boxes already show their new status when the reward popup
            // appears.
            GameReward.Inst.ShowReward(ActivityDailyTask.inst.gifts);
        }
        private void Refresh()
        {
            // Status 1 pulses the box forever and shows its bubble. Other statuses stop the pulse
            // and reset the scale to 0.3 so the box does not freeze mid-pulse. Status 2 selects
            // the open sprite, and box 4 draws from a different atlas than boxes 0-3.
            for (int i = 0; i < 5; i++)
            {
                if (ActivityDailyTask.inst.rewardStatue[i] == 1)
                {
                    boxes[i].gameObject.RunAction(GAction.RepeatForever(GAction.Sequence(
                        GAction.ScaleTo(0.75f, 0.33f, 0.33f), GAction.ScaleTo(0.75f, 0.28f, 0.28f), GAction.ScaleTo(0.5f, 0.3f, 0.3f)
                    )));

                    bubbles[i].SetActive(true);
                }
                else
                {
                    bubbles[i].SetActive(false);
                    boxes[i].gameObject.StopAllActions();
                    boxes[i].transform.localScale = new Vector3(0.3f, 0.3f, 1f);
                }
                if (i < 4)
                    boxes[i].sprite = Asset.LoadSprite("atlas_common", ActivityDailyTask.inst.rewardStatue[i] == 2 ? "common_task_box_open" : "common_task_box_close");
                else
                    boxes[i].sprite = Asset.LoadSprite("atlas_activity_daily_task", ActivityDailyTask.inst.rewardStatue[i] == 2 ? "icon_box_open" : "icon_box_close");
            }

        }
    }
}
