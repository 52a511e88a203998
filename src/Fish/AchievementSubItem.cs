/*
 * One sub-achievement row whose highlight follows a shared click event. Clicking broadcasts this
 * row's sub_id, and every listening row lights up only if that id is its own.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class AchievementSubItem : MonoBehaviour
    {
        public Text textName;
        public GameObject selected;
        private int sub_id;

        private void Awake()
        {
            EventCenter.Listen("on_click_sub_achievement_item", OnEvtClickSubItem);
        }

        private void OnDestroy()
        {
            EventCenter.Ignore("on_click_sub_achievement_item", OnEvtClickSubItem);
        }

        public void SetData(MsgAchievementInfo.AchieveSub info)
        {
            sub_id = info.sub_id;
            textName.text = info.name;
            // The first highlight comes from the sub_id kept in Achievement.inst, so a rebuilt
            // list shows the current choice.
            selected.SetActive(sub_id == Achievement.inst.sub_id);
        }

        public void OnClickItem()
        {
            // Only the event is raised here; this method does not change Achievement.inst.sub_id.
            EventCenter.Trigger("on_click_sub_achievement_item", sub_id);
        }

        private void OnEvtClickSubItem(params object[] arr)
        {
            selected.SetActive((int)arr[0] == sub_id);
        }
    }
}
