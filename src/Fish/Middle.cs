/*
 * Loads a popup prefab from the given bundle through UIPopup.Load, with the third argument true,
 * and returns its GameObject.
 */
using UnityEngine;

namespace Fish
{
    public class Middle
    {
        public static GameObject Show(string bundleName, string prefabName)
        {
            return UIPopup.Load(bundleName, prefabName, true);
        }

    }

}
