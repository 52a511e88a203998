/*
 * A ScrollRect that hides items of its UIScrollView lying outside the visible area. On each value
 * change it calls an optional listener, takes the content offset and its own sizeDelta as the
 * visible window, and toggles every item whose start or end edge falls inside it, treating items
 * as evenly spaced by itemSize.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class UIScrollRect : ScrollRect
    {
        public UIScrollView scrollView;
        public Vector2 itemSize;
        Action onScroll;

        /// <summary>
        /// Removing before adding keeps a single registration whether Start or this runs first;
        /// only the latest callback is kept.
        /// </summary>
        public void ListenScroll(Action cb)
        {
            onScroll = cb;
            onValueChanged.RemoveListener(OnValueChanged);
            onValueChanged.AddListener(OnValueChanged);
        }

        Vector2 size;

        public void UpdateSize()
        {
            // Call after this RectTransform is resized, since the visibility window uses the
            // stored size.
            size = GetComponent<RectTransform>().sizeDelta;
        }

        protected override void Start()
        {
            base.Start();
            size = GetComponent<RectTransform>().sizeDelta;
            onValueChanged.RemoveListener(OnValueChanged);
            onValueChanged.AddListener(OnValueChanged);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            onScroll = null;
            onValueChanged.RemoveListener(OnValueChanged);
        }

        void OnValueChanged(Vector2 pt)
        {
            onScroll?.Invoke();
            var pos = content.anchoredPosition;
            var minx = Math.Abs(pos.x);
            var maxx = minx + size.x;
            var miny = Math.Abs(pos.y);
            var maxy = miny + size.y;
            for (int i = 0, imax = scrollView.itemCount; i < imax; i++)
            {
                var item = scrollView.GetItem(i);
                if (item == null)
                    continue;
                if (horizontal)
                {
                    var x0 = itemSize.x * i;
                    var x1 = x0 + itemSize.x;
                    // E.g. itemSize.x 100, minx 250, maxx 550: item 2 (200 to 300) and item 5 (500
                    // to 600) stay active, item 6 (600 to 700) is hidden; with both axes on, the
                    // vertical test decides.
                    item.gameObject.SetActive((x0 > minx && x0 < maxx) || (x1 > minx && x1 < maxx));
                }
                if (vertical)
                {
                    var y0 = itemSize.y * i;
                    var y1 = y0 + itemSize.y;
                    item.gameObject.SetActive((y0 > miny && y0 < maxy) || (y1 > miny && y1 < maxy));
                }
            }
        }
    }
}
