using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Fish
{
    /// <summary>
    /// While the pointer is held, the object is scaled by factor, and its saved scale is restored
    /// on release. For example, a factor of 1.1 enlarges it by 10%.
    /// </summary>
    public class UITouchZoom : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public float factor;

        Vector3 oldScale;

        public void OnPointerDown(PointerEventData eventData)
        {
            oldScale = transform.localScale;
            transform.localScale *= factor;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            transform.localScale = oldScale;
        }
    }
}
