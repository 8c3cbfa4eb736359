/*
 * The static Fire flag is true while a pointer is held down on this UI element.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class FireButton : MonoBehaviour, IPointerUpHandler,IPointerDownHandler {

	public static bool Fire;

	public void OnPointerUp(PointerEventData eventData){

		Fire = false;
	}

	public void OnPointerDown(PointerEventData eventData){
	
		Fire = true;
	}

}
