/*
 * Drives the Animator's left-hand IK goal at full weight toward leftHandIkTarget's position and
 * rotation each IK pass; with no target the hand keeps its animated pose. Awake publishes the
 * component as Instance.
 */
using UnityEngine;

public class WeaponSelectionIK : MonoBehaviour {



	private Animator anim;
	public Transform leftHandIkTarget;
	public static WeaponSelectionIK Instance;
	// Use this for initialization
	void Awake() 
	{
		Instance =this;
		anim = GetComponent<Animator>();
	}
	void OnAnimatorIK()
	{
		
		if(leftHandIkTarget){
			anim.SetIKPositionWeight(AvatarIKGoal.LeftHand,1);
			anim.SetIKPosition(AvatarIKGoal.LeftHand, leftHandIkTarget.position);
			anim.SetIKRotationWeight(AvatarIKGoal.LeftHand, 1);
			anim.SetIKRotation(AvatarIKGoal.LeftHand, leftHandIkTarget.rotation);
		}
		
	}
}
