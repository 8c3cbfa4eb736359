/*
 * Sets the object's yaw or world height to the absolute value passed in, leaving the other
 * components unchanged.
 */
using UnityEngine;

public class RotatingCamera : MonoBehaviour {

	public void RotateCamera(float value)
	{
		Vector3 angles = transform.eulerAngles;
		
		angles.y = value;
		
		transform.eulerAngles = angles;
	}
	public void ZoomIn_ZoomOut(float value)
	{
		Vector3 position = transform.position;
		
		position.y = value;
		
		transform.position = position;
	}
}
