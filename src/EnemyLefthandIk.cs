/*
 * During the Animator's IK pass, pins the left hand to leftHandIkTarget's position and rotation at
 * full weight.
 */
using UnityEngine;

public class EnemyLefthandIk : MonoBehaviour {

	private Animator anim;
	public Transform leftHandIkTarget;

	// Use this for initialization
	void Awake () {
		anim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	
	void Update () {





	}


	/// <summary>
	/// Unity calls this only when an Animator layer has IK Pass enabled.
	/// </summary>
	void OnAnimatorIK()
	{
		print ("IK");
		// Without a target, no IK goal is set here.
		if ( leftHandIkTarget) 
		{
			print (gameObject.name);

			anim.SetIKPositionWeight (AvatarIKGoal.LeftHand, 1f);
			anim.SetIKPosition (AvatarIKGoal.LeftHand, leftHandIkTarget.position);

			anim.SetIKRotationWeight (AvatarIKGoal.LeftHand, 1f);
			anim.SetIKRotation (AvatarIKGoal.LeftHand, leftHandIkTarget.rotation);

		}
	}

}
