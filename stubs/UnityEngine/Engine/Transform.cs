// Stand-in for Unity's Transform and RectTransform: a plain parent/child tree with local position, rotation and
// scale; world values chain through the parents. Every GameObject here carries a RectTransform.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World = 0, Self = 1 }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 _pos, _scale = Vector3.one, _euler;
        Quaternion _rot = Quaternion.identity;

        public Vector3 localPosition { get => _pos; set => _pos = value; }
        public Vector3 localScale { get => _scale; set => _scale = value; }
        public Quaternion localRotation { get => _rot; set { _rot = value; _euler = value.eulerAngles; } }
        public Vector3 localEulerAngles { get => _euler; set { _rot = Quaternion.Euler(value); _euler = _rot.eulerAngles; } }

        internal virtual void CopyFrom(Transform s) { _pos = s._pos; _scale = s._scale; _euler = s._euler; _rot = s._rot; }

        public Transform parent { get => parentT; set => SetParent(value, true); }
        internal Transform root => parentT is null ? this : parentT.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        public Quaternion rotation
        {
            get => parentT is null ? _rot : parentT.rotation * _rot;
            set => localRotation = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }
        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 lossyScale => parentT is null ? _scale : Vector3.Scale(parentT.lossyScale, _scale);
        public Vector3 position
        {
            get => parentT is null ? _pos : parentT.TransformPoint(_pos);
            set => _pos = parentT is null ? value : parentT.InverseTransformPoint(value);
        }
        public Vector3 up { get => rotation * Vector3.up; set => rotation = Quaternion.FromToRotation(Vector3.up, value); }

        internal Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
            return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
        }

        public void Rotate(Vector3 eulers) => Rotate(eulers.x, eulers.y, eulers.z, Space.Self);
        public void Rotate(float x, float y, float z, Space relativeTo)
        {
            var q = Quaternion.Euler(x, y, z);
            if (relativeTo == Space.Self) localRotation = _rot * q;
            else rotation = q * rotation;
        }

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, parentT)) return;
            for (var a = p; !(a is null); a = a.parentT) if (ReferenceEquals(a, this)) return;
            Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
            bool was = gameObject.activeInHierarchy;
            if (parentT is null) EngineCore.roots.Remove(gameObject); else parentT.children.Remove(this);
            parentT = p;
            if (p is null) { if (!gameObject.isAsset) EngineCore.roots.Add(gameObject); }
            else p.children.Add(this);
            if (worldPositionStays)
            {
                position = wp; rotation = wr;
                var ps = p is null ? Vector3.one : p.lossyScale;
                _scale = new Vector3(ps.x == 0 ? ws.x : ws.x / ps.x, ps.y == 0 ? ws.y : ws.y / ps.y, ps.z == 0 ? ws.z : ws.z / ps.z);
            }
            if (was != gameObject.activeInHierarchy) EngineCore.ActiveChanged(gameObject, !was);
        }

        List<Transform> Siblings => parentT is null ? null : parentT.children;
        public void SetSiblingIndex(int index)
        {
            // On a root object this does nothing; Unity's SetSiblingIndex also reorders root
            // objects within their scene.
            var l = Siblings; if (l == null) return;
            l.Remove(this); l.Insert(Mathf.Clamp(index, 0, l.Count), this);
        }
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        public Transform Find(string path)
        {
            var t = this;
            foreach (var seg in path.Split('/'))
            {
                Transform next = null;
                foreach (var c in t.children) if (c.gameObject.name == seg && !c.destroyed) { next = c; break; }
                if (next is null)
                {
                    // Under a placeholder, a missing segment is created as a blank child, so the
                    // lookup succeeds; Unity's Find returns null for any missing name.
                    if (!t.gameObject.isPlaceholder) return null;
                    next = EngineCore.MakeBlank(seg, t).transform;
                }
                t = next;
            }
            return t;
        }
    }

    public sealed class RectTransform : Transform
    {
        Vector2 _size, _pivot = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f);

        internal override void CopyFrom(Transform s)
        {
            base.CopyFrom(s);
            if (s is RectTransform r) { _size = r._size; _pivot = r._pivot; anchorMin = r.anchorMin; anchorMax = r.anchorMax; }
        }

        /// <summary>
        /// Plain localPosition whatever the anchors and pivot; Unity measures anchoredPosition from
        /// the anchor reference point and localPosition from the parent's pivot.
        /// </summary>
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
        public Vector3 anchoredPosition3D { get => localPosition; set => localPosition = value; }
        public Vector2 sizeDelta { get => _size; set => _size = value; }
        public Vector2 pivot { get => _pivot; set => _pivot = value; }
        public Vector2 offsetMin
        {
            get => anchoredPosition - Vector2.Scale(_size, _pivot);
            set { var d = value - offsetMin; _size -= d; anchoredPosition += Vector2.Scale(d, Vector2.one - _pivot); }
        }
        public Vector2 offsetMax
        {
            get => anchoredPosition + Vector2.Scale(_size, Vector2.one - _pivot);
            set { var d = value - offsetMax; _size += d; anchoredPosition += Vector2.Scale(d, _pivot); }
        }
        public Rect rect
        {
            get
            {
                var ps = parentT is RectTransform p ? p.rect.size : new Vector2(Screen.width, Screen.height);
                var s = _size + Vector2.Scale(anchorMax - anchorMin, ps);
                return new Rect(-_pivot.x * s.x, -_pivot.y * s.y, s.x, s.y);
            }
        }
    }
}
