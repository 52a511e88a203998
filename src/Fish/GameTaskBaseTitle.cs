/*
 * Base for task title views that destroy their own GameObject when a close event names them. The
 * caller must call ListenEvent on show and IgnoreEvent on close so the handler is not left
 * registered.
 */
using System;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Title基类
    /// </summary>
    public class GameTaskBaseTitle : MonoBehaviour
    {
        /// <summary>
        /// 监听事件(UI显示时调用)
        /// </summary>
        public void ListenEvent()
        {
            //监听：关闭事件
            EventCenter.Listen(GameTaskConst.EVT_TASK_TITLE_CLOSE, OnCloseTaskTitle);
        }
        /// <summary>
        /// 解除监听(UI关闭时调用)
        /// </summary>
        public void IgnoreEvent()
        {
            EventCenter.Ignore(GameTaskConst.EVT_TASK_TITLE_CLOSE, OnCloseTaskTitle);
        }

        private void OnCloseTaskTitle(object[] arr)
        {
            if (arr.Length == 0)
            {
                return;
            }

            string closeTitleName = (string)arr[0];
            // The substring match lets a close event also close clones, e.g. pig_title closes
            // pig_title(Clone).
            if(closeTitleName == gameObject.name || gameObject.name.Contains(closeTitleName))
            {
                Destroy(gameObject);
            }
        }
    }
}
