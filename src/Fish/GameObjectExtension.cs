/*
 * Extension methods that let any GameObject run or stop actions through a GActionRunner. The
 * runner is added the first time an action runs on that object.
 */
using UnityEngine;

namespace Fish
{
    public static class GameObjectExtension
    {
        public static void RunAction(this GameObject go, GAction action)
        {
            GActionRunner runner = go.GetComponent<GActionRunner>();
            if (runner == null)
                runner = go.AddComponent<GActionRunner>();
            runner.Run(action);
        }

        public static void StopAllActions(this GameObject go)
        {
            GActionRunner runner = go.GetComponent<GActionRunner>();
            // Without a runner, no actions are running, so nothing is done.
            if (runner != null)
                runner.StopAll();
        }
    }
}
