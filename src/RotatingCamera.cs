using UnityEngine;

public class RotatingCamera : MonoBehaviour {

	/// <summary>
	/// Sets yaw absolutely, so a slider value maps directly to heading.
	/// </summary>
	public void RotateCamera(float value)
	{
		Vector3 a = transform.eulerAngles;
		
		a.y = value;
		
		transform.eulerAngles = a;
	}
	/// <summary>
	/// Zoom is a height change in world Y, not field of view.
	/// </summary>
	public void ZoomIn_ZoomOut(float value)
	{
		Vector3 a = transform.position;
		
		a.y = value;
		
		transform.position = a;
	}
}
