using UnityEngine;

public class CameraMovement : MonoBehaviour {

	public static bool CameraIsMoving;

	public VirtualJoystick VJ;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (TargetPositionAccordintToMous.Computer) {
			// Either axis moves the camera.
			if (VJ.Horizontal() != 0 || VJ.Vertical() != 0 ) {
				CameraIsMoving = true;
			} else { 
				CameraIsMoving = false;
			}
		}
				
		// Raw joystick values are applied every frame without deltaTime, so speed follows frame
		// rate.
		Vector3 dir = new Vector3(VJ.Horizontal(), VJ.Vertical(), 0);
		transform.Translate(dir);
	}
}
