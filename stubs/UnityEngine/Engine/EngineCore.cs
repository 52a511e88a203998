// The engine stand-in's core: object registry, Unity's call order for MonoBehaviour messages, coroutines, Invoke,
// delayed Destroy, Instantiate (deep copy of the tree) and the placeholder rules for missing art:
// - Transform.Find on a placeholder makes a missing child blank (placeholder too);
// - GetComponent(InChildren) on a placeholder adds a missing built-in (this assembly, not abstract) component;
// - a MonoBehaviour put on a placeholder gets its null public / [SerializeField] fields filled as Unity's loader would:
//   GameObject, Transform and built-in component fields with blank children named after the field; arrays, lists,
//   strings and [Serializable] classes with empty ones. Fields of the game's own component types stay null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace UnityEngine
{
    internal static class EngineCore
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static bool inEndOfFrame;
        const BindingFlags Inst = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static List<Action> later = new List<Action>();
        /// <summary>Runs action in the next frame, before Update.</summary>
        internal static void Later(Action action) => later.Add(action);
        internal static void RunLater()
        {
            var now = later; later = new List<Action>();
            foreach (var a in now) try { a(); } catch (Exception e) { Debug.LogException(e); }
        }

        internal class Invocation { internal MonoBehaviour owner; internal string method; internal float due, repeat; }

        // ---- traversal
        internal static IEnumerable<GameObject> Walk(GameObject go, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy) yield break;
            var stack = new Stack<GameObject>();
            stack.Push(go);
            while (stack.Count > 0)
            {
                var g = stack.Pop();
                yield return g;
                var ch = g.transform.children;
                for (int i = ch.Count - 1; i >= 0; i--)
                    if (!ch[i].destroyed && (includeInactive || ch[i].gameObject.activeSelf)) stack.Push(ch[i].gameObject);
            }
        }
        // go and the descendants whose own active flags are set: those whose activeInHierarchy follows go's
        static IEnumerable<GameObject> WalkSelfActive(GameObject go) =>
            Enumerable.Repeat(go, 1).Concat(go.transform.children.Where(c => c.gameObject.activeSelf && !c.destroyed).ToArray().SelectMany(c => WalkSelfActive(c.gameObject)));
        internal static IEnumerable<GameObject> AllObjects() => roots.ToArray().SelectMany(r => Walk(r, true));

        // ---- messages
        static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethod(name, Inst, null, Type.EmptyTypes, null);
            return methods[(type, name)] = m;
        }
        internal static object Call(MonoBehaviour b, string name)
        {
            var m = Method(b.GetType(), name);
            if (m == null) return null;
            try { return m.Invoke(b, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }
        static void Awaken(MonoBehaviour b)
        {
            b.awoken = true;
            Call(b, "Awake");
            if (b.enabledFlag && !b.destroyed && b.gameObject.activeInHierarchy && !b.enabledCalled) Enable(b);
        }
        static void Enable(MonoBehaviour b) { b.enabledCalled = true; Call(b, "OnEnable"); }
        static void Disable(MonoBehaviour b) { b.enabledCalled = false; Call(b, "OnDisable"); }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (go.isAsset) return;
            foreach (var g in WalkSelfActive(go).ToList())
                foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (b.destroyed) continue;
                    if (nowActive) { if (!b.awoken) Awaken(b); else if (b.enabledFlag && !b.enabledCalled) Enable(b); }
                    else { if (b.enabledCalled) Disable(b); StopCoroutines(b); }
                }
        }
        internal static void EnabledChanged(Behaviour bh)
        {
            if (!(bh is MonoBehaviour b) || !b.awoken || b.destroyed) return;
            if (b.enabledFlag && b.gameObject.activeInHierarchy && !b.enabledCalled) Enable(b);
            else if (!b.enabledFlag && b.enabledCalled) Disable(b);
        }

        // ---- components
        static Component Create(Type type, GameObject go)
        {
            var c = (Component)FormatterServices.GetUninitializedObject(type);
            c.gameObject = go;
            type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(c, null);
            return c;
        }
        internal static Component AddComponent(GameObject go, Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return go.transform;
            if (type.IsAbstract || !typeof(Component).IsAssignableFrom(type)) throw new ArgumentException("AddComponent: not a component type " + type);
            var c = Create(type, go);
            go.components.Add(c);
            if (c is MonoBehaviour b && !go.isAsset)
            {
                if (go.isPlaceholder) FillFields(b);
                behaviours.Add(b);
                if (go.activeInHierarchy) Awaken(b);
            }
            return c;
        }

        // ---- placeholders
        static bool IsBuiltIn(Type t) => t.Assembly == typeof(Object).Assembly && !t.IsAbstract && typeof(Component).IsAssignableFrom(t);
        internal static Component MakeOnDemand(GameObject go, Type type) => IsBuiltIn(type) ? AddComponent(go, type) : null;
        internal static GameObject MakeBlank(string name, Transform parent)
        {
            var go = new GameObject(name) { isPlaceholder = true, layer = parent.gameObject.layer };
            go.transform.SetParent(parent, false);
            return go;
        }
        static bool IsEngineRef(Type t) => t == typeof(GameObject) || typeof(Transform).IsAssignableFrom(t) || IsBuiltIn(t);
        static void FillFields(MonoBehaviour b)
        {
            for (var t = b.GetType(); t != typeof(MonoBehaviour) && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                foreach (var f in t.GetFields(Inst))
                {
                    if (!Serialized(f) || f.GetValue(b) != null) continue;
                    var ft = f.FieldType;
                    if (ft.IsArray) f.SetValue(b, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (IsEngineRef(ft))
                    {
                        var child = b.transform.Find(f.Name).gameObject;
                        f.SetValue(b, ft == typeof(GameObject) ? child : (object)child.GetComponent(ft));
                    }
                    else if (ft == typeof(string)) f.SetValue(b, "");
                    else if (!typeof(Object).IsAssignableFrom(ft) && ft != typeof(object) && !ft.IsAbstract && (ft.IsSerializable
                        || ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) || typeof(Events.UnityEventBase).IsAssignableFrom(ft)) && !typeof(Delegate).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null)
                        f.SetValue(b, Activator.CreateInstance(ft));
                }
        }
        static bool Serialized(FieldInfo f) => !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.GetCustomAttributes(false).Any(a => a.GetType().Name == "SerializeField"));

        // ---- destroy
        internal static void Destroy(Object obj, float t) { if (obj) doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                var all = Walk(go, true).ToList();
                var bs = all.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
                foreach (var b in bs) if (b.enabledCalled && !b.destroyed) Disable(b);
                foreach (var b in bs) if (b.awoken && !b.destroyed) Call(b, "OnDestroy");
                var p = go.transform.parentT;
                if (p is null) roots.Remove(go); else p.children.Remove(go.transform);
                foreach (var g in all) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
                foreach (var b in bs) StopCoroutines(b);
            }
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted.");
            else if (obj is Component c)
            {
                if (c is MonoBehaviour b)
                {
                    if (b.enabledCalled) Disable(b);
                    if (b.awoken) Call(b, "OnDestroy");
                    StopCoroutines(b);
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        // ---- coroutines
        internal static void StopCoroutines(MonoBehaviour b) { foreach (var c in coroutines) if (c.owner == b) c.done = true; }
        internal static void Advance(Coroutine co)
        {
            co.ready = null; co.atEndOfFrame = false;
            while (!co.done)
            {
                var top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.done = true; return; }
                if (co.done) return;
                if (!moved) { co.stack.Pop(); if (co.stack.Count == 0) co.done = true; continue; }
                int frame = Time.frameCount;
                switch (top.Current)
                {
                    case IEnumerator e: co.stack.Push(e); continue;
                    case Coroutine c: co.ready = () => c.done; return;
                    case AsyncOperation op: co.ready = () => op.isDone; return;
                    case WaitForSeconds w: float until = Time.time + w.seconds; co.ready = () => Time.frameCount > frame && Time.time >= until; return;
                    case WaitForEndOfFrame _: int eof = inEndOfFrame || !EngineLoop.inStep ? frame + 1 : frame; co.atEndOfFrame = true; co.ready = () => Time.frameCount >= eof; return;
                    default: co.ready = () => Time.frameCount > frame; return;
                }
            }
        }
        internal static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in coroutines.ToArray())
                if (!co.done && co.ready != null && co.atEndOfFrame == endOfFrame && !co.owner.destroyed && co.ready()) Advance(co);
            coroutines.RemoveAll(c => c.done);
        }
        internal static void RunInvokes()
        {
            foreach (var i in invokes.ToArray())
            {
                if (i.owner.destroyed) { invokes.Remove(i); continue; }
                if (Time.time < i.due || !invokes.Contains(i)) continue;
                if (i.repeat < 0) invokes.Remove(i); else i.due = Math.Max(i.due + i.repeat, Time.time + 1e-4f);
                var m = Method(i.owner.GetType(), i.method);
                if (m == null) Debug.LogError($"Trying to Invoke method: {i.owner.GetType().Name}.{i.method} couldn't be called.");
                else Call(i.owner, i.method);
            }
        }
        internal static void RunDestroys()
        {
            foreach (var d in doomed.ToArray())
                if (d.Value <= Time.time) { doomed.Remove(d); DestroyNow(d.Key); }
        }

        // ---- Instantiate
        internal static Object Clone(Object original, Transform parent, bool worldStays)
        {
            var src = original as GameObject ?? (original as Component)?.gameObject;
            if (src is null)
            {
                // MemberwiseClone gives a shallow copy, so a cloned non-GameObject object shares
                // its arrays, lists and other reference-typed fields with the original, whereas
                // Unity's Instantiate gives the copy its own serialized data.
                var copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            var root = CopyTree(src, map);
            root.name = src.name + "(Clone)";
            foreach (var pair in map) if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            var all = Walk(root, true).ToList();
            foreach (var g in all) g.isAsset = false;
            if (parent is null) roots.Add(root);
            else
            {
                root.transform.parentT = parent; parent.children.Add(root.transform);
                if (worldStays) { root.transform.position = src.transform.position; root.transform.rotation = src.transform.rotation; }
            }
            foreach (var g in all) behaviours.AddRange(g.components.OfType<MonoBehaviour>());
            EngineLoop.Instantiated?.Invoke(root);
            if (root.activeInHierarchy) ActiveChanged(root, true);
            return map[original];
        }
        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, true) { activeSelfFlag = src.activeSelf, tag = src.tag, layer = src.layer, isPlaceholder = src.isPlaceholder, bundle = src.bundle };
            map[src] = go;
            go.transform.CopyFrom(src.transform);
            map[src.transform] = go.transform;
            foreach (var c in src.components.Skip(1))
                if (!c.destroyed) { var n = Create(c.GetType(), go); go.components.Add(n); map[c] = n; }
            foreach (var ch in src.transform.children)
            {
                if (ch.destroyed) continue;
                var cg = CopyTree(ch.gameObject, map);
                cg.transform.parentT = go.transform; go.transform.children.Add(cg.transform);
            }
            return go;
        }
        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            if (src is Behaviour sb) ((Behaviour)dst).enabledFlag = sb.enabledFlag;
            for (var t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool builtIn = t.Assembly == typeof(Object).Assembly;
                foreach (var f in t.GetFields(Inst))
                    if (builtIn ? !f.IsInitOnly : Serialized(f) && Storable(f.FieldType)) f.SetValue(dst, Remap(f.GetValue(src), map));
            }
        }
        static bool Storable(Type t) => t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsArray
            || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) || t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !t.IsGenericType;
        static object Remap(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case Object o: return map.TryGetValue(o, out var n) ? n : o;
                case Events.UnityEventBase e: // the persistent calls go with the copy, aimed at the copy's objects
                    var ne = (Events.UnityEventBase)Activator.CreateInstance(e.GetType(), true);
                    foreach (var (target, method, args) in e.persistent) ne.persistent.Add(((Object)Remap(target, map), method, args));
                    return ne;
                case Array a:
                    var na = (Array)a.Clone();
                    for (int i = 0; i < na.Length; i++) na.SetValue(Remap(na.GetValue(i), map), i);
                    return na;
                case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var x in l) nl.Add(x is Object ? Remap(x, map) : x);
                    return nl;
                // Instances of [Serializable] classes, including ones held in arrays and lists,
                // come back as the same object, so a clone and its original share them; Unity's
                // Instantiate gives the clone its own copies of such fields.
                default: return v;
            }
        }
    }
}
