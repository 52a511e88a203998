// Stand-in for Unity's GameObject: plain, in memory (components, active state, tag, layer); only the members src calls.
// isPlaceholder marks a blank object made for missing art: see EngineCore.cs for what that changes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true, dontDestroy, isAsset;
        /// <summary>A blank stand-in for missing art: missing children and built-in components are made on demand.</summary>
        public bool isPlaceholder;
        /// <summary>The asset bundle a blank prefab (and its clones) came from.</summary>
        public string bundle;
        public string tag = "Untagged";
        public int layer { get; set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            // Every object here, UI or not, gets a RectTransform, whereas Unity gives a plain
            // Transform to a GameObject that is not made for UI.
            var t = new RectTransform();
            t.gameObject = this;
            components.Add(t);
            if (!asset) EngineCore.roots.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => activeSelfFlag;
        public bool activeInHierarchy => activeSelfFlag && (transform.parentT is null || transform.parentT.gameObject.activeInHierarchy);
        public bool active { get => activeInHierarchy; set => SetActive(value); }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            bool was = activeInHierarchy;
            activeSelfFlag = value;
            if (was != activeInHierarchy) EngineCore.ActiveChanged(this, !was);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type) => EngineCore.AddComponent(this, type);

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return isPlaceholder ? EngineCore.MakeOnDemand(this, type) : null;
        }
        public T[] GetComponents<T>()
        {
            var l = new List<T>();
            foreach (var c in components) if (c is T t && !c.destroyed) l.Add(t);
            return l.ToArray();
        }
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            foreach (var go in EngineCore.Walk(this, includeInactive))
                foreach (var c in go.components) if (c is T t && !c.destroyed) return t;
            return isPlaceholder ? (T)(object)EngineCore.MakeOnDemand(this, typeof(T)) : default;
        }
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var l = new List<T>();
            foreach (var go in EngineCore.Walk(this, includeInactive))
                foreach (var c in go.components) if (c is T t && !c.destroyed) l.Add(t);
            return l.ToArray();
        }
        /// <summary>By name, or by path "a/b/c" starting at any object ("/a/b": at a root), active objects only.</summary>
        public static GameObject Find(string name)
        {
            bool fromRoot = name.StartsWith("/");
            var parts = name.TrimStart('/').Split(new[] { '/' }, 2);
            foreach (var go in fromRoot ? EngineCore.roots.ToArray() : EngineCore.AllObjects())
            {
                if (go.name != parts[0] || !go.activeInHierarchy) continue;
                var t = parts.Length == 1 ? go.transform : go.transform.Find(parts[1]);
                if (t && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }
        /// <summary>
        /// A tag that is not defined anywhere simply finds nothing and gives null in this stub,
        /// unlike Unity, which throws for an undefined tag.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var go in EngineCore.AllObjects()) if (go.tag == tag && go.activeInHierarchy) return go;
            return null;
        }
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
    }
}
