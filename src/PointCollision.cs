/*
 * Completes an objective point, either when the player enters its trigger or when
 * BulletHitObjective is called. Each completion removes the minimap icon, advances the static
 * PointsCollection.Index shared by all points, activates the next point if one is left, and shows
 * the objective panel, which Disable_Obj_Panel hides after a delay. When no point is left, it
 * either hands a hostage over to EnemyCount or schedules LevelComplete, which stops time. A point
 * with a Bomb also halts the player, plays a pickup animation and restores the saved speeds 1.5
 * seconds later.
 */
using UnityEngine;

public class PointCollision : MonoBehaviour {

	public GameObject Objective_Which_Is_Completed;

	public GameObject MapIcon;
	public GameObject Bomb = null;
	public GameObject ForKillingMajor_RefofParent = null;
	public GameObject Hostage = null; //FOR RESCUE LEVEL
    //FOR MAKING RUN ANIMATION
	GameObject PlayerObj  = null;
	/// <summary>
	/// Hold the player's speeds from before they were set to zero, so ReturnToPreviousAnimation can
	/// put them back.
	/// </summary>
	float TempRunSpeed = 0;
	float TempWalkSpeed = 0;

	// SELF INSTANCE
	public static PointCollision Instance = null;
	// Use this for initialization
	void Start () {
		// Every point sets this shared reference, so it ends up holding whichever point ran Start
		// last.
		Instance = this;
	}
	

	void OnTriggerEnter(Collider col) {
		// Only colliders tagged Player complete the point.
		if (col.gameObject.tag == "Player") {
			MainFunctionality(col.gameObject);
		}
	}

	public void BulletHitObjective() {
		MapIcon.transform.GetChild (0).GetComponent<bl_MiniMapItem> ().DestroyItem (true);
		// Index is static and shared by all points. Every completed point advances it by one; past
		// the last point there is no next one to show.
		PointsCollection.Index++;
		// This path finds the point list through ForKillingMajor_RefofParent rather than through
		// the grandparent. With three points and Index going from 1 to 2, Points[2] is shown;
		// going from 2 to 3 shows nothing.
		if (ForKillingMajor_RefofParent.transform.childCount > 0 && PointsCollection.Index < ForKillingMajor_RefofParent.transform.GetComponent<PointsCollection>().Points.Length) {
			ForKillingMajor_RefofParent.transform.GetComponent<PointsCollection>().Points[PointsCollection.Index].gameObject.SetActive (true);
			PointsCollection.Object = ForKillingMajor_RefofParent.transform.GetComponent<PointsCollection>().Points[PointsCollection.Index];
		}

		Objective_Which_Is_Completed.transform.parent.parent.gameObject.SetActive (true);
		Objective_Which_Is_Completed.transform.GetChild (0).gameObject.SetActive (true);

		print ("OBJECTIVE COMPLETED MAJOR KILLED");
		
		// Removes the particle systems on this object and its first three children, so at least
		// three children must exist or GetChild throws.
		Destroy (GetComponent<ParticleSystem> ());
		Destroy (transform.GetChild (0).GetComponent<ParticleSystem> ());
		Destroy (transform.GetChild (1).GetComponent<ParticleSystem> ());
		Destroy (transform.GetChild (2).GetComponent<ParticleSystem> ());
		PointsCollection.Brake = true;
		Invoke ("Disable_Obj_Panel", 2);
	}

	public void MainFunctionality(GameObject col) {
		MapIcon.transform.GetChild (0).GetComponent<bl_MiniMapItem>().DestroyItem(true);
		PointsCollection.Index++;
		// With three points, completing the first moves Index from 0 to 1, which takes this
		// branch. Completing the last moves it from 2 to 3, which falls through to the hostage or
		// level-complete branch.
		if (PointsCollection.Index < transform.parent.parent.GetComponent<PointsCollection> ().Points.Length) {

			Objective_Which_Is_Completed.transform.parent.parent.gameObject.SetActive (true);
			Objective_Which_Is_Completed.transform.GetChild(0).gameObject.SetActive (true);
			Invoke ("Disable_Obj_Panel",2);

			// If the grandparent has one child or none, the point is handled as the final one even
			// though Index is still in range.
			if (transform.parent.parent.childCount > 1) {
				transform.parent.parent.GetComponent<PointsCollection>().Points[PointsCollection.Index].gameObject.SetActive (true);
				PointsCollection.Object = transform.parent.parent.GetComponent<PointsCollection>().Points[PointsCollection.Index];
				print(transform.parent.parent.GetComponent<PointsCollection>().Points[PointsCollection.Index].gameObject.name);
				if (Bomb != null) {
					// The bomb appears after 1.1 seconds, while the player is still held; speeds
					// come back at 1.5 seconds.
					Invoke("ActiveBomb", 1.1f);
					// The speeds are saved before being set to zero, so the player stands still
					// during the pickup and can move again afterwards.
					TempRunSpeed = col.GetComponent<PlayerMovement>().runSpeed;
					TempWalkSpeed = col.GetComponent<PlayerMovement>().walkSpeed;
					col.GetComponent<PlayerMovement>().runSpeed = 0;
					col.GetComponent<PlayerMovement>().walkSpeed = 0;
					// Turns the player to the bomb's rotation for the pickup.
					col.transform.rotation = Bomb.transform.rotation;
					col.GetComponent<CharacterAudioManager>().RunSoundFoot = false;
					PickUpAnimation(col);
					print ("ACTIVE BOMB");
				}
			} else {
				Objective_Which_Is_Completed.transform.parent.parent.gameObject.SetActive (true);
				Objective_Which_Is_Completed.transform.GetChild(0).gameObject.SetActive (true);
				// The panel is hidden after 1 second, before LevelComplete runs at 2 seconds and
				// sets the time scale to zero.
				Invoke ("Disable_Obj_Panel",1);
				Invoke ("LevelComplete",2f);
				PointsCollection.Brake = true;
				gameObject.SetActive (false);
			}
			gameObject.SetActive (false);
		} else if(Hostage != null) {
			print("WTF");
			Invoke ("Disable_Obj_Panel",2);
			Objective_Which_Is_Completed.transform.parent.parent.gameObject.SetActive (true);
			Objective_Which_Is_Completed.transform.GetChild(0).gameObject.SetActive (true);

			Hostage.GetComponent<Animation>().Blend("breathing_idle", 0.5f);
			EnemyCount.Instance.LevelCompleteOrNot();
			Hostage.transform.parent = null;
			gameObject.SetActive(false);
			
		} else {
			Objective_Which_Is_Completed.transform.parent.parent.gameObject.SetActive (true);
			Objective_Which_Is_Completed.transform.GetChild(0).gameObject.SetActive (true);
			Invoke ("Disable_Obj_Panel",1);
			// Same timing as the final-point branch: the panel closes at 1 second and the level
			// completes at 2 seconds.
			Invoke ("LevelComplete",2f);
			PointsCollection.Brake = true;
			gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// PlayerObj must already be set by PickUpAnimation, which schedules this call.
	/// </summary>
	void ReturnToPreviousAnimation() {
		PlayerObj.GetComponent<PlayerMovement> ().runSpeed = TempRunSpeed;
		PlayerObj.GetComponent<PlayerMovement> ().walkSpeed = TempWalkSpeed;
		PlayerObj.GetComponent<CharacterAudioManager> ().RunSoundFoot = true;
	}
	
	void PickUpAnimation(GameObject col){
		col.transform.GetComponent<Animator> ().Play ("Pickup");
		// PlayerObj keeps the player so the delayed restore can reach it.
		PlayerObj = col;
		Invoke("ReturnToPreviousAnimation", 1.5f);
	}

	void Disable_Obj_Panel() {
		print ("DEACTIVE PANEL");
		Objective_Which_Is_Completed.transform.parent.parent.gameObject.SetActive(false);
	}

	void LevelComplete() {
		GameOverAndCompleteHandler.Instance.GameCompleteFunc();
		// A zero time scale freezes time-scaled updates and any Invoke that is still pending.
		Time.timeScale = 0;
	}

	void ActiveBomb() {
		Bomb.gameObject.SetActive(true);
	}
}
