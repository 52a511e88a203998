// Stand-in for Unity's UnityEvent and UnityAction: plain listener lists; the persistent calls (what a prefab file wires)
// are kept apart and go to each Instantiate copy, aimed at the copy's own objects.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>Base of the events; Instantiate gives a copy an event with the persistent calls only (runtime listeners are not copied).</summary>
    public abstract class UnityEventBase
    {
        internal readonly List<(Object target, MethodInfo method, object[] args)> persistent = new List<(Object, MethodInfo, object[])>();
        /// <summary>A call the prefab file keeps (the host wires the absent prefabs): target.method(args), invoked before the runtime listeners.</summary>
        public void AddPersistentListener(Object target, MethodInfo method, object[] args) => persistent.Add((target, method, args));
        protected void InvokePersistent()
        {   // as in Unity, an exception in a persistent call is logged and the others go on
            foreach (var (target, method, args) in persistent.ToArray())
                try { method.Invoke(target, args); } catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke() { InvokePersistent(); foreach (var c in calls.ToArray()) c(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        /// <summary>
        /// Removes only the first copy of a listener added twice; Unity removes every match.
        /// </summary>
        public void RemoveListener(UnityAction<T0> call) => calls.Remove(call);
        public void Invoke(T0 arg0) { InvokePersistent(); foreach (var c in calls.ToArray()) c(arg0); } // the prefab's calls take no argument here
    }
}
