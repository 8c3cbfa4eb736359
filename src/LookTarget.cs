/*
 * When the AutoTarget preference is 1, it raycasts each frame from the shooter toward the aim
 * point while aiming, locks onto an enemy and exposes the result through static fields. When not
 * aiming, it clears the lock and restores the crosshair.
 */
using UnityEngine;

public class LookTarget : MonoBehaviour
{

	StateManager states;
	HandleShooting handleShooting;

	[HideInInspector]
	public bool TargetLocked;
	public static bool TargetLockedRef;

	[HideInInspector]
	public bool aiming;
	public static bool aimingRef;

	public GameObject TargetCursor;

	public LayerMask layermask;

	public static GameObject Target;

	public static bool MakeItChild = true;

	public static RaycastHit hit;

	public static string currentName;
	void Awake ()
	{
		states = GetComponent<StateManager> ();
		handleShooting = GetComponent<HandleShooting> ();

		TargetLockedRef = TargetLocked;
		aimingRef = aiming;

	}




	// Update is called once per frame
	void Update ()
	{

		if (PlayerPrefs.GetInt ("AutoTarget") == 1) {

			if (states.aiming) {
				Vector3 direction = states.lookHitPosition - handleShooting.transform.position;

				if (Physics.Raycast (handleShooting.transform.position, direction, out hit, 200, layermask)) {
					// The first enemy hit whose renderer at child 0 / child 1 is visible is
					// remembered by name. Later hits lock only onto an object with that same name,
					// until aiming stops.
					if ((currentName == null) &&
					    (hit.transform.gameObject.tag == "Enemy") &&
					    hit.transform.GetChild (0).transform.GetChild (1).GetComponent<Renderer> ().isVisible) {
						print ("VISIBLE");


						currentName = hit.transform.gameObject.name;

					}
					if (hit.transform.gameObject.tag == "Enemy" &&
					    currentName == hit.transform.gameObject.name) {
						Target = hit.transform.gameObject;

						TargetLockedRef = true;
						aimingRef = true;
					}
				}
			} else {
		
				currentName = null;
				TargetCursor.SetActive (false);

				Crosshair.EnableCursorImage ();
				MakeItChild = true;
				TargetLockedRef = false;
				aimingRef = false;

			}


		}

	}
}
