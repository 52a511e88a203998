/*
 * Shows one main-achievement row (name, progress text and fill bar, icon) and keeps its highlight
 * in step with every other row through one shared click event. A click broadcasts this row's id
 * with the opposite of its current state. Each listening row, this one included, then selects
 * itself only if the id is its own and the state is true, so at most one row stays highlighted.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class AchievementMainItem : MonoBehaviour
    {
        public Text textName;
        public Text textProcess;
        public Image icon;
        public Image processImg;
        public GameObject selected;
        private int main_id;
        private bool isSelected;

        private void Awake()
        {
            EventCenter.Listen("on_click_main_achievement_item", OnEvtClickMainItem);
        }

        private void OnDestroy()
        {
            EventCenter.Ignore("on_click_main_achievement_item", OnEvtClickMainItem);
        }

        public void SetData(int index)
        {
            var info = Achievement.inst.achieveMains[index];
            main_id = info.main_id;
            textName.text = info.name;
            textProcess.text = $"{(int)info.process}/{(int)info.total}";
            // The total > 0 guard keeps the fill at 0 instead of dividing by zero; with process 3
            // and total 4 the bar is 0.75 full.
            processImg.fillAmount = info.total > 0 ? info.process / info.total : 0;
            icon.sprite = Asset.LoadSprite("atlas_achievement", info.achievement_icon);
            // SetData reapplies the current selection rather than clearing it, so refreshing the
            // data does not collapse an expanded row.
            selected.SetActive(isSelected);
        }

        public void SetSelected(bool select)
        {
            isSelected = select;
            selected.SetActive(select);
        }

        // 点击: 未展开则展开, 已展开则收起
        public void OnClickItem()
        {
            EventCenter.Trigger("on_click_main_achievement_item", main_id, !isSelected);
        }

        private void OnEvtClickMainItem(params object[] arr)
        {
            // A click on another row carries a different id, so this row deselects; a second click
            // on itself sends false and collapses it.
            SetSelected((int)arr[0] == main_id && (bool)arr[1]);
        }
    }
}
