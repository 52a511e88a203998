/*
 * A notice view MonoBehaviour that exposes Show taking an int, a close-event handler and a
 * close-button handler.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Fish
{/// <summary>
 /// 公告界面
 /// </summary>
    public class SystemNoticeView : MonoBehaviour
    {
        public SystemNoticeView() { }

        public void Show(int millionseconds)
        {
        }

        private void OnEventClose(params object[] args) { }

        public void OnBtnClose() { }
    }
}
