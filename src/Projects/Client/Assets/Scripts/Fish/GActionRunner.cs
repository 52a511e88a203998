using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    // 挂在物体上执行 GAction：每帧按 Time.deltaTime 推进，结束的移除
    public class GActionRunner : MonoBehaviour
    {
        List<GAction> actions = new List<GAction>();

        public void Run(GAction action, GameObject target = null)
        {
            // 同一个动作正在执行时（如动作回调里再次执行自己），执行一份拷贝
            if (action.running)
                action = action.Clone();
            action.StartWithTarget(target ?? gameObject);
            actions.Add(action);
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
            GAction[] all = actions.ToArray();
            foreach (GAction a in all)
            {
                if (!actions.Contains(a))
                    continue;
                a.Step(Time.deltaTime);
                if (a.IsDone && actions.Remove(a))
                    a.Stop();
            }
        }
    }
}
