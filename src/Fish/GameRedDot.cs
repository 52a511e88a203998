/*
 * Shows or hides a red-dot marker from GameNotify flags. dotName holds one flag name or several
 * joined by '|', and the dot is lit when any of them is set. The state is recomputed on enable,
 * whenever dotName changes, and on each "game_notify" event; OnEnable subscribes to that event and
 * OnDisable unsubscribes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class GameRedDot : MonoBehaviour
    {
        public GameObject dot;
        public string dotName;

        private void OnEnable()
        {
            OnEvtGameNotify();
            EventCenter.Listen("game_notify", OnEvtGameNotify);
        }

        private void OnDisable()
        {
            EventCenter.Ignore("game_notify", OnEvtGameNotify);
        }

        public void SetDotName(string str)
        {
            dotName = str;
            OnEvtGameNotify();
        }

        public void ListenNotify()
        {
            EventCenter.Listen("game_notify", OnEvtGameNotify);
        }

        public void IgnoreNotify()
        {
            EventCenter.Ignore("game_notify", OnEvtGameNotify);
        }

        private void OnEvtGameNotify(params object[] arr)
        {
            SetDotVisibleDefault();
        }

        public void SetDotVisible(bool visible)
        {
            dot.SetActive(visible);
        }

        public void SetDotVisibleDefault()
        {
            // With several names, for example "checkin|message", the loop stops at the first set
            // flag, so one set flag is enough to show the dot.
            if (dotName.IndexOf('|') != -1)
            {
                bool active = false;
                string[] arr = dotName.Split('|');
                for (int i = 0, count = arr.Length; i < count; i++)
                {
                    if (GameNotify.Inst.GetNotify(arr[i]))
                    {
                        active = true;
                        break;
                    }
                }
                dot.SetActive(active);
            }
            else
            {
                // With a single name, the dot mirrors that one flag directly.
                dot.SetActive(GameNotify.Inst.GetNotify(dotName));
            }
        }
    }
}
