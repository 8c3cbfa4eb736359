using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// On-screen stick: a drag gives the direction from its centre, in units of its radius and at most
/// 1 long; letting go centres it.
/// </summary>
public class VirtualJoystick : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler {

	public float radius = 50f;

	Vector2 inputVector;

	public void OnDrag (PointerEventData ped) {
		inputVector = (ped.position - (Vector2)transform.position) / radius;
		if (inputVector.magnitude > 1)
			inputVector = inputVector / inputVector.magnitude;
	}

	public void OnPointerDown (PointerEventData ped) {
		OnDrag (ped);
	}

	public void OnPointerUp (PointerEventData ped) {
		inputVector = Vector2.zero;
	}

	public float Horizontal () {
		return inputVector.x;
	}

	public float Vertical () {
		return inputVector.y;
	}
}
