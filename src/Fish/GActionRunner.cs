/*
 * Per-object component that owns running actions, steps each by Time.deltaTime, and stops and
 * drops those that report IsDone. Unity does not call Update on an inactive object, so Run also
 * registers StepHidden with Timers to keep stepping until the object is active.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    // 挂在物体上执行 GAction：每帧按 Time.deltaTime 推进，结束的移除
    public class GActionRunner : MonoBehaviour
    {
        List<GAction> actions = new List<GAction>();

        public void Run(GAction action)
        {
            // 同一个动作正在执行时（如动作回调里再次执行自己），执行一份拷贝
            if (action.running)
                action = action.Clone();
            action.StartWithTarget(gameObject);
            actions.Add(action);
            // 物体未激活时(动作里的 Show 会显示它)由 Timers 每帧推进, 激活后由 Update 推进
            if (!gameObject.activeInHierarchy)
                Timers.inst.Add(0, 0, StepHidden);
        }

        void StepHidden(object _)
        {
            // this == null uses Unity's destroyed-object check. The callback unregisters itself
            // once the object is active, destroyed or has no actions left.
            if (this == null || gameObject.activeInHierarchy || actions.Count == 0)
                Timers.inst.Remove(StepHidden);
            else
                Update();
        }

        public void StopAll()
        {
            GAction[] all = actions.ToArray();
            actions.Clear();
            foreach (GAction a in all)
                a.Stop();
        }

        void Update()
        {
            if (actions.Count == 0)
                return;
            // Stepping can run callbacks that call Run or StopAll, so the loop walks a snapshot
            // and skips entries that are no longer listed.
            GAction[] all = actions.ToArray();
            foreach (GAction a in all)
            {
                if (!actions.Contains(a))
                    continue;
                a.Step(Time.deltaTime);
                // Remove returns true only if the action was still listed, so a callback that
                // already removed it does not cause a second Stop.
                if (a.IsDone && actions.Remove(a))
                    a.Stop();
            }
        }
    }
}
