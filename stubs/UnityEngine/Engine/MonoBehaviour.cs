// Stand-in for Unity's MonoBehaviour: coroutines and Invoke run on the frame loop (EngineLoop); only the members src calls.
// Awake/OnEnable/Start/Update/LateUpdate/OnDisable/OnDestroy are found by name (any visibility) and called by EngineCore.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, enabledCalled;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) return null;
            if (!gameObject.activeInHierarchy || gameObject.isAsset)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{name}' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            EngineCore.coroutines.Add(co);
            EngineCore.Advance(co);
            return co;
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null && routine.owner == this) routine.done = true; }
        public void StopAllCoroutines() => EngineCore.StopCoroutines(this);

        public void Invoke(string methodName, float time) => EngineCore.invokes.Add(new EngineCore.Invocation { owner = this, method = methodName, due = Time.time + time, repeat = -1 });
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            EngineCore.invokes.Add(new EngineCore.Invocation { owner = this, method = methodName, due = Time.time + time, repeat = repeatRate });
        public void CancelInvoke(string methodName) => EngineCore.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
        public bool IsInvoking(string methodName) => EngineCore.invokes.Exists(i => i.owner == this && i.method == methodName);

        public static void print(object message) => Debug.Log(message);
    }
}
