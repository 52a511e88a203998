/*
 * While the pointer is held down, shows the parent window's tooltip with this icon's title and
 * description at the icon's local position, and hides it again on release.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Fish
{
    public class GrowthBigGiftBuyIcon : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public GrowthBigGiftBuy parent;
        public string title;
        public string desc;

        public void OnPointerDown(PointerEventData eventData)
        {
            parent.ShowTips(title, desc, transform.localPosition);
        }
        public void OnPointerUp(PointerEventData eventData)
        {
            parent.HideTips();
        }
    }
}
