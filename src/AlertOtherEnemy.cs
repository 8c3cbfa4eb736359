/*
 * Ties one enemy's alert and death together. Start reads the alert radius for the current
 * difficulty and disables the component. MoveTowardsPlayer can still be called while disabled: it
 * alerts nearby layer-9 objects and strips this object's sight, tag and layer. After 0.2 s,
 * PlayAnim plays one of three death clips and removes the component.
 */
using UnityEngine;
using UnityEngine.UI;
using Pathfinding;


public class AlertOtherEnemy : MonoBehaviour {

	Transform target;
	float viewRadius;

	bool OnlyOnce;

	LayerMask targetMask;

	 void Start()
	{
		// A DifficultyLevel outside 0 to 2 sets no radius, so viewRadius stays 0 and the overlap
		// sphere finds nothing.
		if (PlayerPrefs.GetInt ("DifficultyLevel") == 0) {
		
			
			viewRadius = GameManager.Instance.GameState [0].AlertOtherEnemyDistance;
			
		} else if (PlayerPrefs.GetInt ("DifficultyLevel") == 1) {
			
			viewRadius = GameManager.Instance.GameState [1].AlertOtherEnemyDistance;
			
		} else if (PlayerPrefs.GetInt ("DifficultyLevel") == 2) {
			
			viewRadius = GameManager.Instance.GameState [2].AlertOtherEnemyDistance;
			
		}
		// Reuses the FieldOfView mask, so this object must carry a FieldOfView when Start runs.
		targetMask = gameObject.GetComponent<FieldOfView> ().targetMask;

		gameObject.transform.GetComponent<AlertOtherEnemy>().enabled = false;



	}

	public void MoveTowardsPlayer(){

		Collider[] targetsInViewRadius = Physics.OverlapSphere (transform.position, viewRadius, targetMask);
		for (int i = 0; i < targetsInViewRadius.Length; i++) {
			target = targetsInViewRadius [i].transform;

			// Neighbours are alerted only while this object's own FieldOfView reports the player;
			// it is read here, before it is destroyed below.
			if (target.transform.gameObject.layer == 9 && GetComponent<FieldOfView>().EnemySeesThePlayerStatic) {

				if (target.GetComponent<FieldOfView> () != null) {
					target.GetComponent<FieldOfView> ().EnemySeesThePlayerStatic = true;
				}


				if (target.GetComponent<MineBotAI> () != null) {
					target.GetComponent<MineBotAI> ().enabled = true;
				}

			}
	}

		// With no tag and layer 0, this object stops matching layer-9 checks like the one above.
		transform.tag = "Untagged";
		transform.gameObject.layer = 0;

        if (GetComponent<FieldOfView>() != null)
        {

            Destroy(GetComponent<FieldOfView>());

        }

		OnlyOnce = true;
		Invoke("PlayAnim", 0.2f);
	}


	void PlayAnim(){


		if (GetComponent<PathFollow> () != null) {
		
			Destroy (GetComponent<PathFollow> ());
		
		}

		// The int overload of Random.Range excludes its upper bound, so this yields 0, 1 or 2, one
		// per clip.
		int deathClip = Random.Range (0, 3);

		if (deathClip == 0) {
			transform.GetComponentInChildren<Animation> ().Play ("death_from_back_headshot");
		}
		else if (deathClip == 1) {
			transform.GetComponentInChildren<Animation> ().Play ("death_from_front_headshot");
		}
		else
			transform.GetComponentInChildren<Animation> ().Play ("death_from_the_back");

		Destroy (GetComponent<AlertOtherEnemy> ());
	
	}
}
