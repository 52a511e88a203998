/*
 * Forwards pointer-up and pointer-exit on its object to two UnityEvents that take no arguments, so
 * parameterless methods such as AutoFireView's OnUpHandler can be attached in the editor.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;


namespace Fish
{
    public class SliderHandlerUp : MonoBehaviour, IPointerUpHandler, IPointerExitHandler
    {
        public UnityEvent OnUpHandler = new UnityEvent();
        public UnityEvent OnExitHandler = new UnityEvent();
        public void OnPointerUp(PointerEventData eventData)
        {
            OnUpHandler.Invoke();
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            OnExitHandler.Invoke();
        }
    }
}
