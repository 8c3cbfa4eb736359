using UnityEngine;

/// <summary>
/// Reads the player's input into StateManager: the move axes, aiming and shooting (mouse buttons
/// off a phone, or the fire button) and the point the camera looks at.
/// </summary>
public class InputHandler : MonoBehaviour {

	public float horizontal;
	public float vertical;

	StateManager states;
	StealthKill stealthKill;

	void Start () {
		states = GetComponent<StateManager> ();
		stealthKill = GetComponentInChildren<StealthKill> ();
	}

	void Update () {
		// During a takedown StealthKill drives vertical itself.
		if (stealthKill == null || (!stealthKill.Stealthkill && !stealthKill.InputHandling)) {
			horizontal = Input.GetAxis ("Horizontal");
			vertical = Input.GetAxis ("Vertical");
		}

		// On a phone every touch is reported as mouse button 0, so only the fire button counts there.
		bool mouse = !PlatformController.MobileRef;
		states.aiming = (mouse && Input.GetMouseButton (1)) || FireButton.Fire;
		states.actualShooting = (mouse && Input.GetMouseButton (0)) || FireButton.Fire;

		// The player's own layer is left out, so the look point is never on its back.
		Transform cam = Camera.main.transform;
		RaycastHit hit;
		if (Physics.Raycast (cam.position, cam.forward, out hit, 100, Physics.DefaultRaycastLayers & ~(1 << gameObject.layer)))
			states.lookHitPosition = hit.point;
		else
			states.lookHitPosition = cam.position + cam.forward * 100;
	}
}
