/*
 * Lays out list items one after another inside this RectTransform, either side by side or stacked
 * downward, and stores them by index for UIScrollRect. The first child, captured in Awake, is the
 * template: Copy(0) shows it in place and higher indexes instantiate it, while Load places a
 * prefab; both go through SetItem, which positions the item by index and grows this container when
 * the item is the last child. Clear destroys copies and hides the template, or destroys everything
 * when clearAll is set.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace Fish
{
    public class UIScrollView : MonoBehaviour
    {
        public bool horizontal;
        public UIScrollRect scrollRect;

        GameObject original;
        /// <summary>
        /// Keyed by item index; gaps are filled with null, so itemCount counts holes too, and index
        /// 0 stays null when only Copy(0) has shown the template.
        /// </summary>
        Dictionary<int, GameObject> items = new Dictionary<int, GameObject>();

        public int itemCount
        {
            get { return items.Count; }
        }

        public GameObject GetItem(int index)
        {
            if (items.ContainsKey(index))
                return items[index];
            return null;
        }

        public void ListenScroll(Action cb)
        {
            if (scrollRect != null)
            {
                scrollRect.ListenScroll(cb);
            }
        }

        public void Clear(bool clearAll = false)
        {
            // The loop stops above start: with 0, child 0, the template, survives; with -1 it is
            // destroyed too. Entries in items are removed by child index.
            var start = clearAll ? -1 : 0;
            for (int i = transform.childCount - 1; i > start; i--)
            {
                var go = transform.GetChild(i);
                Destroy(go.gameObject);
                items.Remove(i);
            }
            if (!clearAll && original != null)
                original.SetActive(false);
        }

        public GameObject Copy(int index)
        {
            if (original == null)
                return null;
            if (index == 0)
            {
                original.SetActive(true);
                return original;
            }

            var go = Instantiate(original, transform);
            SetItem(index, go);
            return go;
        }

        public GameObject Load(string bundleName, string prefabName, int index = -1)
        {
            var go = Asset.LoadPrefab(transform, bundleName, prefabName);
            // Without an index, the last child's index is used as the slot.
            SetItem(index == -1 ? transform.childCount - 1 : index, go);
            return go;
        }

        void SetItem(int index, GameObject go)
        {
            if (index > items.Count)
            {
                for (int i = items.Count; i < index; i++)
                {
                    items[i] = null;
                }
            }

            items[index] = go;
            var rc = go.GetComponent<RectTransform>();
            var parent = transform.GetComponent<RectTransform>();
            if (horizontal)
            {
                // Each item keeps its template offset and is shifted by its index: width 200, left
                // 10 and index 3 span 610 to 810.
                var sz = rc.sizeDelta.x;
                var left = rc.offsetMin.x;
                rc.offsetMin = new Vector2(left + sz * index, rc.offsetMin.y);
                rc.offsetMax = new Vector2(left + sz * (index + 1), rc.offsetMax.y);
                if (index >= transform.childCount - 1)
                {
                    // Saving and restoring anchoredPosition keeps the scroll position while the
                    // container is resized to end at the last item.
                    var pos = parent.anchoredPosition;
                    parent.offsetMin = Vector2.zero;
                    parent.offsetMax = new Vector2(left + sz * (index + 1), 0);
                    parent.anchoredPosition = pos;
                }
            }
            else
            {
                var sz = rc.sizeDelta.y;
                var top = rc.offsetMax.y;
                rc.offsetMax = new Vector2(rc.offsetMax.x, top - sz * index);
                rc.offsetMin = new Vector2(rc.offsetMin.x, top - sz * (index + 1));
                if (index >= transform.childCount - 1)
                {
                    var pos = parent.anchoredPosition;
                    parent.offsetMax = Vector2.zero;
                    parent.offsetMin = new Vector2(0, top - sz * (index + 1));
                    parent.anchoredPosition = pos;
                }
            }
        }

        public void AnimListX(float dist)
        {
            for (int i = 0, imax = transform.childCount; i < imax; i++)
            {
                var rc = transform.GetChild(i).GetComponent<RectTransform>();
                rc.anchoredPosition += new Vector2(dist, 0);
                // Each child jumps by dist, then slides back to x 0 over 0.2 s, starting 0.1 s
                // after the previous one.
                rc.DOAnchorPosX(0, 0.2f).SetDelay(0.1f * i);
            }
        }

        void Awake()
        {
            if (transform.childCount > 0)
            {
                original = transform.GetChild(0).gameObject;
            }
        }
    }
}
