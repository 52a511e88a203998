/*
 * Gives press feedback by scaling the object to 0.95 on pointer down and back to 1 on pointer up
 * or exit, each with a duration argument of 0.1/0.6.
 */
using Fish;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
namespace Fish
{
    public class ButtonEffect : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
    {
        public void OnPointerDown(PointerEventData eventData)
        {
            gameObject.RunAction(GAction.ScaleTo(0.1f / 0.6f, 0.95f, 0.95f, 1f));
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            gameObject.RunAction(GAction.ScaleTo(0.1f / 0.6f, 1f, 1f, 1f));
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            // Restoring scale on exit keeps the button from staying shrunk when the pointer leaves
            // while pressed.
            gameObject.RunAction(GAction.ScaleTo(0.1f / 0.6f, 1f, 1f, 1f));
        }
    }

}
