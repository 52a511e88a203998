/*
 * Keeps a static list of top-layer popup windows. Show loads a prefab under the PopTop instance's
 * transform and refuses a second window whose name matches the prefab name. Each recorded window
 * gets a PopTopWindow component that removes it from the list when disabled, so disabling or
 * destroying a window frees its name for another Show. The instance is registered in Start, so
 * Show returns null until a PopTop has started.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Fish
{
    /// <summary>
    /// 在顶层上，弹出窗口
    /// </summary>
    public class PopTop : MonoBehaviour
    {
        public static PopTop inst;
        /// <summary>
        /// Entries are compared by GameObject.name against prefab names, so a window renamed after
        /// loading is not seen as a duplicate.
        /// </summary>
        private static List<GameObject> listViews = new List<GameObject>();

        public void Start()
        {
            inst = this;
        }

        public static GameObject Show(string bundleName, string prefabName)
        {
            if (inst != null)
            {
                // message_box, message_tips and message_tips2 are exempt from the duplicate check,
                // so several of each can be open. The generic overload has no such exemption.
                if (inst.CheckWindowExist(prefabName) && (!prefabName.Equals("message_box")) && (!prefabName.Equals("message_tips")) && (!prefabName.Equals("message_tips2")))
                {
                    Debug.Log("Window is Exist!");
                    return null;
                }
                GameObject window = Asset.LoadPrefab(inst.transform, bundleName, prefabName);
                if (window != null)
                {
                    PushView(window.gameObject);
                }
                else
                {
                    Debug.LogWarning("LoadPrefab failed:" + prefabName + "@" + bundleName);
                }
                return window;
            }
            else
            {
                return null;
            }
        }

        public static T Show<T>(string bundleName, string prefabName) where T : Component
        {
            if (inst == null)
            {
                return null;
            }
            if (inst.CheckWindowExist(prefabName))
            {
                Debug.Log("Window is Exist!");
                return null;
            }
            T window = Asset.LoadPrefab<T>(inst.transform, bundleName, prefabName);
            if (window != null)
            {
                PushView(window.gameObject);
            }
            else
            {
                Debug.LogWarning("LoadPrefab failed:" + prefabName + "@" + bundleName);
            }
            return window;
        }

        public static void PushView(GameObject gameObject, bool isInsert = false)
        {
            Debug.Log(gameObject.name);
            // Calling PushView twice on one object adds two PopTopWindow components and two list
            // entries.
            gameObject.AddComponent<PopTopWindow>();
            listViews.Add(gameObject);
        }

        public static void PopView(GameObject gameObject)
        {
            Debug.Log(gameObject.name);
            // List.Remove drops only the first matching entry and does nothing if the object is
            // absent.
            listViews.Remove(gameObject);
        }

        private bool CheckWindowExist(string prefabName)
        {
            Debug.Log("listViews.Count:" + listViews.Count);
            for (int i = 0; i < listViews.Count; ++i)
            {
                if (listViews[i].name.Equals(prefabName))
                {
                    return true;
                }
            }
            return false;
        }

        public int GetListViewCount()
        {
            return listViews.Count;
        }

        public string GetViewName(int idx)
        {
            // An index at or above Count returns an empty string; a negative index throws.
            if (idx < listViews.Count)
            {
                return listViews[idx].name;
            }
            else
            {
                return "";
            }
        }
    }

    public class PopTopWindow : MonoBehaviour
    {
        /// <summary>
        /// OnDisable also runs when the object is destroyed, so destroyed windows leave the list.
        /// </summary>
        void OnDisable()
        {
            PopTop.PopView(gameObject);
        }
    }
}
