// The player loop of the engine stand-in: the host (the player) calls Step once per frame; it runs, in Unity's order,
// Start, FixedUpdate, Update, Invoke, coroutines, LateUpdate, end-of-frame coroutines, due Destroys and a pending scene load.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static bool inStep;
        static float fixedDebt;
        /// <summary>Set by Application.Quit; the host stops when it sees it.</summary>
        public static bool quitRequested { get; internal set; }
        /// <summary>The root objects of the loaded scene and the DontDestroyOnLoad ones.</summary>
        public static IReadOnlyList<GameObject> Roots => EngineCore.roots;
        /// <summary>Called with each new clone before its scripts wake (the host gives absent prefabs their parts).</summary>
        public static System.Action<GameObject> Instantiated;

        static bool Due(MonoBehaviour b) => !b.destroyed && b.awoken && !b.started && b.enabledCalled;

        public static void Step(float deltaSeconds)
        {
            Time.Advance(deltaSeconds);
            inStep = true;
            try
            {
                EngineCore.behaviours.RemoveAll(b => b.destroyed);
                var bs = EngineCore.behaviours.ToArray();
                // the behaviours made during this pass (by a Start) start in it too, before the frame ends, as in Unity
                for (var now = bs; now.Length > 0; now = EngineCore.behaviours.Skip(bs.Length).Where(Due).ToArray())
                    foreach (var b in now)
                        if (Due(b))
                        {
                            b.started = true;
                            if (EngineCore.Call(b, "Start") is System.Collections.IEnumerator e) b.StartCoroutine(e);
                        }
                EngineCore.RunLater();
                // FixedUpdate: as many fixed steps as the frame's time holds
                for (fixedDebt += deltaSeconds; fixedDebt >= Time.fixedDeltaTime; fixedDebt -= Time.fixedDeltaTime)
                    foreach (var b in bs) if (!b.destroyed && b.started && b.enabledCalled) EngineCore.Call(b, "FixedUpdate");
                foreach (var b in bs) if (!b.destroyed && b.started && b.enabledCalled) EngineCore.Call(b, "Update");
                EngineCore.RunInvokes();
                EngineCore.RunCoroutines(false);
                foreach (var b in bs) if (!b.destroyed && b.started && b.enabledCalled) EngineCore.Call(b, "LateUpdate");
                EngineCore.inEndOfFrame = true;
                EngineCore.RunCoroutines(true);
                EngineCore.RunDestroys();
                SceneManagement.SceneManager.LoadPending();
            }
            finally { inStep = false; EngineCore.inEndOfFrame = false; Input.EndFrame(); }
        }
    }
}
