using UnityEngine;

/// <summary>
/// The third-person camera holder. It follows the player and turns with the mouse at the saved
/// sensitivity, "Cam", or "Aim" while aiming, when the pivot also takes the weapon's offset.
/// During a stealth kill StealthKill turns it instead.
/// </summary>
public class FreeCameraLook : MonoBehaviour {

	public static FreeCameraLook instance;

	public Transform target;
	public Transform pivot;
	public float turnSpeed = 1.5f;
	public float tiltMax = 75f;
	public float tiltMin = 45f;

	/// <summary>
	/// WeaponManager sets x and y for each weapon.
	/// </summary>
	[HideInInspector]
	public Quaternion OffSetQuat = Quaternion.identity;

	float lookAngle;
	float tiltAngle;
	StateManager states;

	void Awake () {
		instance = this;
	}

	void Start () {
		states = target.GetComponent<StateManager> ();
	}

	void LateUpdate () {
		transform.position = target.position;

		if (StealthKill.Instance != null && StealthKill.Instance.CameraRot) {
			StealthKill.Instance.CameraRotateFunc ();
			return;
		}

		float sensitivity = states.aiming ? PlayerPrefs.GetFloat ("Aim") : PlayerPrefs.GetFloat ("Cam");
		lookAngle += Input.GetAxis ("Mouse X") * sensitivity * turnSpeed;
		tiltAngle -= Input.GetAxis ("Mouse Y") * sensitivity * turnSpeed;
		tiltAngle = Mathf.Clamp (tiltAngle, -tiltMin, tiltMax);

		transform.rotation = Quaternion.Euler (0, lookAngle, 0);
		pivot.localRotation = Quaternion.Euler (tiltAngle, 0, 0);
		if (states.aiming)
			pivot.localRotation = pivot.localRotation * OffSetQuat;
	}
}
