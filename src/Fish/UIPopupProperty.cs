/*
 * Per-popup order and depth read by UIPopup; destroying the popup unregisters its nodeName.
 */
using UnityEngine;

namespace Fish
{
    public class UIPopupProperty : MonoBehaviour
    {
        public float order;
        public float depth = 1;

        [HideInInspector]
        public string nodeName;

        void OnDestroy()
        {
            UIPopup.OnNodeDestroy(nodeName);
        }
    }
}
