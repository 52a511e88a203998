/*
 * Turns pointer input on a UI element into long-press events. Pressing schedules onLongPress to
 * fire after holdTime seconds through Invoke, and releasing or leaving the element cancels that
 * pending call. Release always raises onLongPressUp and exit always raises onLongPressCancel, even
 * after the long press has fired.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class ButtonPress : MonoBehaviour,IPointerDownHandler, IPointerUpHandler, IPointerExitHandler{

	/// <summary>
	/// Delay in seconds before a held press counts as long.
	/// </summary>
	float holdTime = 0.6f;

	// Events used by the script
	public UnityEvent onLongPress = new UnityEvent();
	public UnityEvent onLongPressCancel= new UnityEvent();
	public UnityEvent onLongPressUp = new UnityEvent();

	public void OnPointerDown(PointerEventData eventData) {
		// Invoke OnLongPress after holdTime
		Invoke("OnLongPress", holdTime);
	}

	public void OnPointerUp(PointerEventData eventData) {
		// Cancel Invoke if touch ended before holdTime
		CancelInvoke("OnLongPress");
		OnLongPressUp ();
	}
	public void OnPointerExit(PointerEventData eventData){
		CancelInvoke ("OnLongPress");
		OnLongPressCancel ();
	}

	void OnLongPress () {
		onLongPress.Invoke ();
	}
	void OnLongPressCancel(){
		onLongPressCancel.Invoke ();
	}
	void OnLongPressUp(){
		onLongPressUp.Invoke ();
	}
}
