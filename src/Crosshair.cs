using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The aiming crosshair. While LookTarget holds a lock it hides, and the lock cursor goes onto the
/// locked enemy, once per lock.
/// </summary>
public class Crosshair : MonoBehaviour {

	public static Crosshair Instance;

	public GameObject TargetCursor;

	void Awake () {
		Instance = this;
	}

	public static void EnableCursorImage () {
		Instance.GetComponent<Image> ().enabled = true;
	}

	void Update () {
		if (LookTarget.TargetLockedRef) {
			GetComponent<Image> ().enabled = false;

			// LookTarget sets MakeItChild again when the aim is let go.
			if (LookTarget.MakeItChild) {
				TargetCursor.SetActive (true);
				TargetCursor.transform.position = LookTarget.Target.transform.position;
				TargetCursor.transform.parent = LookTarget.Target.transform;
				LookTarget.MakeItChild = false;
			}
		}
	}
}
