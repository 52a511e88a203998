/*
 * Lays out the achievement detail rows as a vertical list of fixed-height cells cloned from a
 * template, and hides cells far outside the view. Copy builds cells one index at a time and grows
 * the content rect. InsertItem opens a gap below a row for its detail panel, ResetList closes it,
 * and RefreshList binds the existing cells to fresh data. UpdateItemVisible is driven by scrolling
 * and toggles cells only after the content has moved half a cell. rectTransforms and gameObjects
 * hold the cells in index order, so Copy has to be called from index 0 upward.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

namespace Fish
{
    public class AchievementDetailScrollView : MonoBehaviour
    {
        public GameObject orignal;
        private int contentOffsetY;
        /// <summary>
        /// The cell pitch is 98 units, and a detail panel adds 156 units. Every position below is
        /// built from these two values.
        /// </summary>
        private float cellHeight = (140.0f - 42.0f);
        private float detailHeight = (198.0f - 42.0f);
        private List<RectTransform> rectTransforms = new List<RectTransform>();
        private List<GameObject> gameObjects = new List<GameObject>();
        /// <summary>
        /// Cells from 5 pitches below to 2 pitches above the content's scroll offset stay active.
        /// </summary>
        private int visibleCellCount = 5;

        /// <summary>
        /// Destroys the children from the last one down to index 1, keeps child 0, empties both
        /// lists and resets the content's bottom offset to 0.
        /// </summary>
        public void Clear()
        {
            rectTransforms.Clear();
            gameObjects.Clear();
            for (int i = transform.childCount - 1; i > 0; i--)
            {
                Destroy(transform.GetChild(i).gameObject);
            }
            if (orignal != null)
            {
                orignal.SetActive(false);
            }

            var contentRect = transform.GetComponent<RectTransform>();
            contentRect.offsetMin = new Vector2(contentRect.offsetMin.x, 0);
        }

        public void UpdateItemVisible(RectTransform rc)
        {
            // Visibility is recomputed only after a move of more than half a cell, 49 units.
            // Moving from 100 to 140 does nothing, while moving from 100 to 160 rechecks every
            // cell.
            int dy = contentOffsetY - (int)rc.anchoredPosition.y;
            if (dy > cellHeight / 2 || dy < -cellHeight / 2)
            {
                contentOffsetY = (int)rc.anchoredPosition.y;
                int i = 0;
                int count = rectTransforms.Count;
                for (; i < count; ++i)
                {
                    var item = rectTransforms[i];
                    SetCellVisible(item);
                }
            }
        }
        
        private void SetCellVisible(RectTransform rt)
        {
            // ry is the cell's position plus the scroll offset. With cells at -98*i and an offset
            // of 300, cell 4 gives -92 and is shown, while cell 10 gives -680, which is below
            // -490, so it is hidden.
            int ry = contentOffsetY + (int)rt.anchoredPosition.y;
            bool is_visible = ry < 2 * cellHeight && ry > -visibleCellCount * cellHeight;
            rt.gameObject.SetActive(is_visible);
        }
        
        public GameObject Copy(int index)
        {
            if (orignal == null)
            {
                return null;
            }
            RectTransform m_RectTransform = transform.GetComponent<RectTransform>();
            // Index 0 reuses the template itself at the origin instead of cloning it, and adds it
            // to the lists first so that list position matches index.
            if (index == 0)
            {
                orignal.SetActive(true);
                orignal.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
                rectTransforms.Add(orignal.GetComponent<RectTransform>());
                gameObjects.Add(orignal);
                return orignal;
            }
            else
            {
                var m_obj = Instantiate(orignal, transform);
                var itemRect = m_obj.GetComponent<RectTransform>();
                rectTransforms.Add(itemRect);
                gameObjects.Add(m_obj);
                itemRect.anchoredPosition = new Vector2(itemRect.anchoredPosition.x, -cellHeight * index);
                // Moves the content bottom to one cell below this one. For index 3, the bottom
                // lies 392 units below the top edge.
                m_RectTransform.offsetMin = new Vector2(m_RectTransform.offsetMin.x, -cellHeight * (index + 1) + m_RectTransform.offsetMax.y);
                SetCellVisible(itemRect);
                return m_obj;
            }
        }

        /// <summary>
        /// First lays every cell back at -98*i, then pushes the cells after index down by 156. With
        /// 5 cells and index 1, cells 2 to 4 move, and the content ends 98*6+156 = 744 units below
        /// its top.
        /// </summary>
        public void InsertItem(int index)
        {
            var m_RectTransform = transform.GetComponent<RectTransform>();
            int m_Count = rectTransforms.Count;
            for (int i = 0; i < m_Count; i++)
            {
                var rt = rectTransforms[i];
                rt.anchoredPosition = new Vector2(0, -cellHeight * i);
                m_RectTransform.offsetMin = new Vector2(m_RectTransform.offsetMin.x, -cellHeight * (i + 1) + m_RectTransform.offsetMax.y);
                SetCellVisible(rt);
            }
            for (int i = m_Count - 1; i > index; --i)
            {
                var rt = rectTransforms[i];
                rt.anchoredPosition = rt.anchoredPosition - new Vector2(0, detailHeight);
                SetCellVisible(rt);
            }
            m_RectTransform.offsetMin = new Vector2(m_RectTransform.offsetMin.x, -cellHeight * (m_Count + 1) - detailHeight + m_RectTransform.offsetMax.y);
        }

        /// <summary>
        /// Restores the plain layout without a gap, leaving 98 units per cell.
        /// </summary>
        public void ResetList()
        {
            var m_RectTransform = transform.GetComponent<RectTransform>();
            int m_Count = rectTransforms.Count;
            for (int i = 0; i < m_Count; i++)
            {
                var rt = rectTransforms[i];
                rt.anchoredPosition = new Vector2(0, -cellHeight * i);
                m_RectTransform.offsetMin = new Vector2(m_RectTransform.offsetMin.x, -cellHeight * (i + 1) + m_RectTransform.offsetMax.y);
                SetCellVisible(rt);
            }
        }

        /// <summary>
        /// Reads the same source as the main window: the main list when sub_id is 0, the sub list
        /// otherwise. It returns without changes when index is out of range or the cell count
        /// differs from the data count, so cells are rebound only when they match the data one to
        /// one.
        /// </summary>
        public void RefreshList(int index)
        {
            var m_Count = gameObjects.Count;
            List<MsgAchievementInfo.AchieveSub.AchieveDetail> details;
            if(Achievement.inst.sub_id == 0)
            {
                details = Achievement.inst.mainAchieveDetails;
            } 
            else
            {
                details = Achievement.inst.achieveDetailsDict[Achievement.inst.sub_id];
            }
            if(index >= m_Count || m_Count != details.Count)
            {
                return;
            }
            var m_RectTransform = transform.GetComponent<RectTransform>();
            rectTransforms.Clear();
            for (var i = 0; i < m_Count; i++)
            {
                var obj = gameObjects[i];
                var rtf = obj.GetComponent<RectTransform>();
                rectTransforms.Add(rtf);
                obj.GetComponent<AchievementDetail>().SetData(details[i],i);
                rtf.anchoredPosition = new Vector2(0, -cellHeight * i);
                m_RectTransform.offsetMin = new Vector2(m_RectTransform.offsetMin.x, -cellHeight * (i + 1) + m_RectTransform.offsetMax.y);
                SetCellVisible(rtf);
            }
        }
    }
}
