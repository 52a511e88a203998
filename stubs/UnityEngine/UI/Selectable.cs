// Stand-in for Unity UI's Selectable and Button: a host click on the object (EventSystem.SimulateClick) invokes onClick
// when the button is active, enabled and interactable.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        Image m_Image;
        public bool interactable { get; set; } = true;
        public Image image { get => m_Image != null ? m_Image : GetComponent<Image>(); set => m_Image = value; }
        protected bool IsInteractable() => interactable && enabled && gameObject.activeInHierarchy;
    }

    public class Button : Selectable, IPointerClickHandler, IDumpable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
        public virtual void OnPointerClick(PointerEventData eventData) { if (IsInteractable()) onClick.Invoke(); }
        public string Dump() => interactable ? "Button" : "Button disabled";
    }
}
