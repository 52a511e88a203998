// Stand-in for Unity UI's ScrollRect: the normalized position moves the content over the part of it that overflows
// this rect (sizeDelta), and a drag moves the content; both tell onValueChanged, and so does a content that something
// else moved (a tween), in LateUpdate as Unity's does. No inertia, no elasticity.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public class ScrollRectEvent : UnityEvent<Vector2> { }
        public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();
        RectTransform m_Content;
        // A placeholder (no prefab) gets Unity's default "Viewport/Content" child.
        public RectTransform content
        {
            get { if (m_Content == null && gameObject.isPlaceholder) m_Content = transform.Find("Viewport/Content") as RectTransform; return m_Content; }
            set => m_Content = value;
        }
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
        Vector2 m_Pos = new Vector2(0f, 1f);

        Vector2 Range()
        {
            var view = transform as RectTransform;
            if (content == null || view == null) return new Vector2(0f, 0f);
            return new Vector2(Mathf.Max(0f, content.sizeDelta.x - view.sizeDelta.x), Mathf.Max(0f, content.sizeDelta.y - view.sizeDelta.y));
        }

        public Vector2 normalizedPosition
        {
            get => m_Pos;
            set
            {
                if (value.x == m_Pos.x && value.y == m_Pos.y) return;
                m_Pos = value;
                var r = Range();
                // Places the content at top-left-anchored offsets within the sizeDelta range: a
                // range of (0, 200) and a y of 0.25 give a y of 150; Unity derives the position
                // from the content and viewport bounds.
                if (content != null) m_Prev = content.anchoredPosition = new Vector2(-r.x * value.x, r.y * (1f - value.y));
                onValueChanged.Invoke(m_Pos);
            }
        }

        public float horizontalNormalizedPosition { get => m_Pos.x; set => normalizedPosition = new Vector2(value, m_Pos.y); }
        public float verticalNormalizedPosition { get => m_Pos.y; set => normalizedPosition = new Vector2(m_Pos.x, value); }

        Vector2 m_Prev;
        void LateUpdate()
        {
            if (content == null || content.anchoredPosition.x == m_Prev.x && content.anchoredPosition.y == m_Prev.y) return;
            m_Prev = content.anchoredPosition;
            var r = Range();
            m_Pos = new Vector2(r.x > 0f ? -m_Prev.x / r.x : m_Pos.x, r.y > 0f ? 1f - m_Prev.y / r.y : m_Pos.y);
            onValueChanged.Invoke(m_Pos);
        }

        public virtual void OnBeginDrag(PointerEventData eventData) { }
        public virtual void OnEndDrag(PointerEventData eventData) { }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (content == null) return;
            var p = content.anchoredPosition;
            var d = eventData.delta;
            // Adds the screen delta unchanged; Unity converts the pointer movement into the
            // viewport's local space.
            content.anchoredPosition = new Vector2(horizontal ? p.x + d.x : p.x, vertical ? p.y + d.y : p.y);
            var r = Range();
            m_Prev = p = content.anchoredPosition;
            m_Pos = new Vector2(r.x > 0f ? -p.x / r.x : m_Pos.x, r.y > 0f ? 1f - p.y / r.y : m_Pos.y);
            onValueChanged.Invoke(m_Pos);
        }
    }
}
