using UnityEngine;

namespace Fish
{
    public static class GameObjectExtension
    {
        public static void RunAction(this GameObject go, GAction action)
        {
            // 隐藏的物体不会 Update: 由最近的激活的上级推进它的动作 (如先隐藏再 GAction.Show)
            GameObject host = go;
            while (!host.activeInHierarchy && host.transform.parent != null)
                host = host.transform.parent.gameObject;
            GActionRunner runner = host.GetComponent<GActionRunner>();
            if (runner == null)
                runner = host.AddComponent<GActionRunner>();
            runner.Run(action, go);
        }

        public static void StopAllActions(this GameObject go)
        {
            GActionRunner runner = go.GetComponent<GActionRunner>();
            if (runner != null)
                runner.StopAll();
        }
    }
}
