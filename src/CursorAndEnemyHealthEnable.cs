/*
 * While the player is aiming, each frame casts a ray from the bullet spawn point toward the look
 * hit position. Hitting an object tagged Enemy or Head turns the cursor red and shows that enemy's
 * health bar. Hitting anything else turns the cursor white and queues DisableTarget to hide the
 * bar 0.15 s later. Target and PrevTarget carry the current and previous enemy between frames.
 * Start caches StateManager and HandleShooting from the same GameObject and sets the static
 * Instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class CursorAndEnemyHealthEnable : MonoBehaviour {

	StateManager states;
	private RaycastHit hit;
	GameObject Target;
	GameObject PrevTarget;
	HandleShooting handleShooting;
	public GameObject Cursor;

	public static CursorAndEnemyHealthEnable Instance;

	// Use this for initialization
	void Start () {

		Instance = this;
		states = GetComponent<StateManager> ();
		handleShooting = GetComponent<HandleShooting> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (states.aiming) {

			Vector3 fwd = states.lookHitPosition - handleShooting.bulletSpawnPoint.transform.position;

			Debug.DrawRay (handleShooting.bulletSpawnPoint.transform.position, fwd, Color.blue);

			// If the ray hits nothing, the cursor colour and the bar stay as they were on the
			// previous frame.
			if (Physics.Raycast (handleShooting.bulletSpawnPoint.transform.position, fwd, out hit, Mathf.Infinity)) {
				if (hit.transform.gameObject.tag == "Enemy"||hit.transform.gameObject.tag=="Head") {
				
					RedCursor ();

					if (hit.transform.gameObject.tag == "Enemy") 
					{
						Target = hit.transform.gameObject;
					} 
					else 
					{
						// A Head collider must sit exactly seven levels below the object that
						// holds EnemyHealth, or the wrong object becomes Target.
						Target = hit.transform.parent.parent.parent.parent.parent.parent.parent.gameObject;
					}


					// Aiming back at the same enemy cancels its pending hide, so the bar stays
					// visible. Aiming at another enemy hides the last one's bar now, as the pending
					// hide would read the new Target.
					if (PrevTarget != null) {
						if (PrevTarget ==Target) {
							CancelInvoke ("DisableTarget");
						} else {
							CancelInvoke ("DisableTarget");
							PrevTarget.transform.GetComponent<EnemyHealth> ().HealthBar.transform.parent.gameObject.SetActive (false);
						}
					}


					PrevTarget = Target;
					Target.transform.GetComponent<EnemyHealth> ().HealthBar.transform.parent.gameObject.SetActive (true);

				} else 
				{
					WhiteCursor ();
					// Target is not cleared after a miss, so every non-enemy frame while aiming
					// queues another delayed DisableTarget.
					if(Target!=null && Target.transform.GetComponent<EnemyHealth> ()) 
					{
					Invoke ("DisableTarget",0.15f);
						
					}


				}

			}
		}

	}

	public void RedCursor()
	{
		// Every child of Cursor needs an Image, since each child's colour is set.
		for (int i = 0; i < Cursor.transform.childCount; i++)
		{
			Cursor.transform.GetChild (i).GetComponent<Image> ().color = Color.red;
		}
	}

	public void WhiteCursor()
	{
		for (int i = 0; i < Cursor.transform.childCount; i++)
		{
			Cursor.transform.GetChild (i).GetComponent<Image> ().color = Color.white;
		}
	}

	public void DisableTarget()
	{
		// This acts on whatever Target is when the call fires, not on the Target that was current
		// when it was queued.
		if (Target != null) {
			
			Target.transform.GetComponent<EnemyHealth> ().HealthBar.transform.parent.gameObject.SetActive (false);
		}
	}
}
