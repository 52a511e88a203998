// Stand-in for Unity's Object: plain, in memory; a destroyed object compares equal to null, as in Unity.
using System;

namespace UnityEngine
{
    public class Object
    {
        string _name = "";
        internal bool destroyed;

        public virtual string name { get => _name; set => _name = value ?? ""; }

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = !a, bn = !b;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object b ? this == b : o == null && !this;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().Name + ")";

        public static void Destroy(Object obj) => EngineCore.Destroy(obj, 0);
        public static void Destroy(Object obj, float t) => EngineCore.Destroy(obj, t);
        public static void DestroyImmediate(Object obj) => EngineCore.DestroyNow(obj);
        public static void DontDestroyOnLoad(Object obj)
        {
            var go = obj as GameObject ?? (obj as Component)?.gameObject;
            // Marks the root of a child object's hierarchy too; Unity's DontDestroyOnLoad acts
            // only on root GameObjects or their components and warns otherwise.
            if (go) go.transform.root.gameObject.dontDestroy = true;
        }
        public static Object FindObjectOfType(Type type)
        {
            foreach (var go in EngineCore.AllObjects())
                if (go.activeInHierarchy) { var c = go.GetComponent(type); if (c) return c; }
            return null;
        }
        public static Object Instantiate(Object original) => EngineCore.Clone(original, null, false);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)EngineCore.Clone(original, parent, false);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)EngineCore.Clone(original, parent, worldPositionStays);
    }
}
