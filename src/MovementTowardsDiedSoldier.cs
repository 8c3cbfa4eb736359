/*
 * Walks the unit toward the dead enemy named in its FieldOfView's WhichEnemyIsDied, playing a run
 * animation chosen by tag, until it is within 5 units. There it plays an idle pose once. Four
 * seconds later FollowPath disables this component, re-enables PathFollow and clears
 * DisableLookingAtDeadEnemy. The Once flag stops the idle pose and the Invoke from repeating every
 * frame while it waits.
 */
using UnityEngine;

public class MovementTowardsDiedSoldier : MonoBehaviour {

	Vector3					targetDirection;
	
	Quaternion				targetRotation;

	public	float			Speed;

	bool					Once = true;

	void Update()
	{
		if(GetComponent<FieldOfView>() != null)
		{
			// WhichEnemyIsDied must be set before this component runs, because it is read every
			// frame.
			if(Vector3.Distance(GetComponent<FieldOfView>().WhichEnemyIsDied.transform.position, transform.position) > 5)
			{				
				if(GetComponentInChildren<Animator>() != null)
				{
					if(gameObject.tag == "ArcherMen")
					{
						GetComponentInChildren<Animator>().Play ("Run_OneHanded");
					}
					else if(gameObject.tag == "SwordMen")
					{
						GetComponentInChildren<Animator>().Play ("Run_OneHanded");
					}
					else if(gameObject.tag == "HorseMen")
					{
						GetComponentInChildren<Animator>().Play ("Horse_Run");

						// Horsemen also switch off PathFollow so it doesn't fight this movement.
						GetComponent<PathFollow>().enabled = false;
					}
				}

				targetDirection = GetComponent<FieldOfView>().WhichEnemyIsDied.transform.position - transform.position;
				
				targetRotation = Quaternion.LookRotation(new Vector3(targetDirection.x, 0, targetDirection.z));
				
				transform.rotation = targetRotation;
				
				// Translate is in local space after facing the target on the flat, so the unit
				// moves Speed units per second straight at it.
				transform.Translate (Vector3.forward * Time.deltaTime * Speed);
			}
			else if(Once)
			{
				if(GetComponentInChildren<Animator>() != null)
				{
					if(gameObject.tag == "ArcherMen" || gameObject.tag == "SwordMen")
					{
						GetComponentInChildren<Animator>().Play ("Grounded");
					}
					else if(gameObject.tag == "HorseMen")
					{
						GetComponentInChildren<Animator>().Play ("Horse_Idle");
					}
				}

				Invoke ("FollowPath", 4);
				Once = false;
			}
		}
	}
	void FollowPath()
	{
		GetComponent<MovementTowardsDiedSoldier>().enabled = false;

			if(GetComponent<PathFollow>() != null)
		{
			GetComponent<PathFollow>().enabled = true;
		}
		if(GetComponent<PathFollow>() != null)
		{
			// Cleared only when a PathFollow exists, the same condition as the re-enable above.
			GetComponent<FieldOfView>().DisableLookingAtDeadEnemy = false;
		}


			// Reset so that enabling the component again starts a new approach.
			Once = true;
	}


}
