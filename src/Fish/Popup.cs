/*
 * Loads a popup prefab from a bundle through UIPopup.Load, with the third argument true, and
 * returns its GameObject.
 */
using UnityEngine;

namespace Fish
{
    public class Popup
    {
        public static GameObject Show(string bundleName, string prefabName)
        {
            return UIPopup.Load(bundleName, prefabName, true);
        }

    }

    public class PopupWindow : MonoBehaviour
    {
        void OnDisable()
        {
        }
    }

}
