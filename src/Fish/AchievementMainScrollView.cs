/*
 * Lays out main-achievement rows as a vertical list 73 units per row and resizes its own
 * RectTransform to fit. Copy places row index at y = -73 * index, reusing the template for index
 * 0. InsertItem opens a gap below one row by first restoring the plain layout and then pushing
 * later rows down. ResetList positions rows by the order they were added, so rows keep their Copy
 * index only when Copy is called with 0, 1, 2... in turn.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Fish
{
    public class AchievementMainScrollView : MonoBehaviour
    {
        public GameObject orignal;
        public Dictionary<int, AchievementMainItem> mainItemDic = new Dictionary<int, AchievementMainItem>();
        private float cellHeight = 73.0f;
        private List<RectTransform> rectTransforms = new List<RectTransform>();

        public GameObject Copy(int index)
        {
            if (orignal == null)
            {
                return null;
            }
            // Index 0 reuses the template object itself, so the template becomes the first visible
            // row instead of staying hidden.
            var m_obj = index == 0 ? orignal : Instantiate(orignal, transform);
            m_obj.SetActive(true);
            var itemRect = m_obj.GetComponent<RectTransform>();
            rectTransforms.Add(itemRect);
            itemRect.anchoredPosition = new Vector2(itemRect.anchoredPosition.x, -cellHeight * index);
            // The content grows with each copy; after index 2 it is 73 * 3 = 219.
            SetContentHeight(cellHeight * (index + 1));
            return m_obj;
        }

        // 在index项下方展开高度为height的副成就列表
        public void InsertItem(int index, float height)
        {
            // Resetting first makes a new gap replace any earlier one instead of adding to it.
            ResetList();
            for (int i = index + 1; i < rectTransforms.Count; i++)
            {
                rectTransforms[i].anchoredPosition -= new Vector2(0, height);
            }
            // Example: with 5 rows and a gap of 120 under index 1, rows 2 to 4 move down 120 and
            // the content height is 73 * 5 + 120 = 485.
            SetContentHeight(cellHeight * rectTransforms.Count + height);
        }

        public void ResetList()
        {
            for (int i = 0; i < rectTransforms.Count; i++)
            {
                rectTransforms[i].anchoredPosition = new Vector2(0, -cellHeight * i);
            }
            SetContentHeight(cellHeight * rectTransforms.Count);
        }

        private void SetContentHeight(float height)
        {
            var m_RectTransform = transform.GetComponent<RectTransform>();
            // Only the bottom edge moves: the bottom offset becomes the top offset minus height,
            // so with both vertical anchors at the same y the rect is exactly height tall below a
            // fixed top.
            m_RectTransform.offsetMin = new Vector2(m_RectTransform.offsetMin.x, -height + m_RectTransform.offsetMax.y);
        }
    }
}
