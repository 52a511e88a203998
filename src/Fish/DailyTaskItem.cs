/*
 * One row of the daily-task list, filled by DailyTask through SetData after the row is copied in
 * the scroll view. Start then slides the row up from 200 units below after animDelay, overshooting
 * by 10 before it settles. Finished tasks use the yellow bar and one text colour; unfinished tasks
 * use the blue bar and another.
 */
namespace Fish
{
    using TMPro;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;

    public class DailyTaskItem : MonoBehaviour
    {
        public DailyTask dailyTask;
        public Image bg;
        public Image icon;
        public TextMeshProUGUI task;
        public TextMeshProUGUI reward;
        public GameObject finish;
        public GameObject diamondImg;
        public TextMeshProUGUI gainDiamond;
        public float animDelay;

        public void Start()
        {
            // Captured before the offset is applied so the animation ends at the layout position.
            Vector2 pos = transform.localPosition;
            transform.localPosition -= new Vector3(0, 200, 0);
            gameObject.RunAction(GAction.Sequence(GAction.DelayTime(animDelay), GAction.MoveTo(0.2f, pos + new Vector2(0, 10)).Ease(EaseType.QuadOut), GAction.MoveTo(0.1f, pos).Ease(EaseType.QuadOut)));
        }
        public void SetData(ActivityDailyTask.Item item)
        {
            var color = item.finish ? "#D66908" : "#0332CC";
            bg.sprite = Asset.LoadSprite("atlas_activity_daily_task", item.finish ? "item_bar_yellow" : "item_bar_blue");
            icon.sprite = Asset.LoadSprite("atlas_activity_daily_task", item.icon);
            // Rich text with the task name in the state colour, followed by progress such as (3/5)
            // in a fixed colour.
            task.text = string.Format("<color={0}>{1}</color><color=#F44285>({2}/{3})</color>", color, item.task, item.currVal, item.goalVal);
            reward.text = string.Format(Config.Str("string_huoyue"), color, item.reward);
            gainDiamond.text = string.Format("<color={0}>+ 20</color>", color);
            finish.SetActive(item.finish);
            // Only the task with this id shows the diamond image and gets a clickable background
            // that sends share info. Rows showing any other task remove that button if it is
            // present.
            if (item.id == 6316)
            {
                diamondImg.SetActive(true);
                Button btn = bg.gameObject.AddComponent<Button>();
                if (btn != null)
                {
                    btn.onClick.AddListener(OnClickShareBtn);
                }
            }
            else
            {
                diamondImg.SetActive(false);
                if (bg.gameObject.GetComponent<Button>() != null)
                {
                    Destroy(bg.gameObject.GetComponent<Button>());
                }
            }
        }
        public void OnClickShareBtn()
        {
            NetSender.SendShareInfo("wx_share_3d_activity", ShareMgr.inst.shareFrom[1], 0);
        }
    }
}
