/*
 * Builds the sub-achievement list for the current main achievement from Achievement.inst, stacking
 * rows 60 units apart and sizing itself to fit. InitList always begins with Clear, which destroys
 * every child except the template and hides the template and the view; the view is then shown
 * again and filled. It returns the list height so the caller can make room for it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Fish
{
    public class AchievementSubView : MonoBehaviour
    {
        public GameObject orignal;
        public Dictionary<int, AchievementSubItem> achievementSubItems = new Dictionary<int, AchievementSubItem>();
        private float cellHeight = 60.0f;

        // 创建当前主成就的副成就列表, 返回列表高度
        public float InitList()
        {
            Clear();
            gameObject.SetActive(true);
            int count = 0;
            var subs = Achievement.inst.achieveSubs;
            // Null data or a missing template leaves count at 0, so the list gets height 0.
            for (int i = 0; subs != null && orignal != null && i < subs.Count; i++)
            {
                if (subs[i].main_id != Achievement.inst.main_id)
                {
                    continue;
                }
                // Rows are placed by match count, not list index: matching subs at indexes 2 and 5
                // land at y = 0 and y = -60.
                var m_obj = count == 0 ? orignal : Instantiate(orignal, transform);
                m_obj.SetActive(true);
                m_obj.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -cellHeight * count);
                var item = m_obj.GetComponent<AchievementSubItem>();
                item.SetData(subs[i]);
                // Keyed by sub_id, so a duplicate id replaces the earlier entry while both rows
                // stay on screen.
                achievementSubItems[subs[i].sub_id] = item;
                count++;
            }
            var rt = GetComponent<RectTransform>();
            rt.sizeDelta = new Vector2(rt.sizeDelta.x, cellHeight * count);
            return cellHeight * count;
        }

        public void Clear()
        {
            achievementSubItems.Clear();
            for (int i = transform.childCount - 1; i >= 0; i--)
            {
                var child = transform.GetChild(i).gameObject;
                // The template is skipped so the next InitList can reuse it as its first row.
                if (child != orignal)
                {
                    Destroy(child);
                }
            }
            if (orignal != null)
            {
                orignal.SetActive(false);
            }
            // After Clear the whole view is inactive until InitList turns it back on.
            gameObject.SetActive(false);
        }
    }
}
