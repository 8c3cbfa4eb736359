/*
 * Update sets the left hand's IK weight each frame, ahead of the Animator's IK pass, and
 * OnAnimatorIK then applies the targets: the right hand and both elbow hints always at full
 * weight, the left hand at that weight, each only while its target is assigned, so a limb without
 * a target keeps its animated pose.
 */
using UnityEngine;

/// <summary>
/// Puts the hands, elbows and head on the weapon's targets, which WeaponManager sets. A weapon with
/// LHIK_dis_notAiming lets the left hand go while the player does not aim.
/// </summary>
public class IKHandler : MonoBehaviour {

	[HideInInspector] public Transform rightHandIkTarget;
	[HideInInspector] public Transform leftHandIkTarget;
	[HideInInspector] public Transform overrideLookTarget;
	[HideInInspector] public Transform leftElbowTarget;
	[HideInInspector] public Transform rightElbowTarget;
	[HideInInspector] public bool LHIK_dis_notAiming;
	[HideInInspector] public float leftHandIKweight;

	Animator anim;
	StateManager states;

	void Start () {
		anim = GetComponent<Animator> ();
		states = GetComponent<StateManager> ();
	}

	void Update () {
		if (LHIK_dis_notAiming && !states.aiming)
			leftHandIKweight = 0;
		else
			leftHandIKweight = 1;
	}

	void OnAnimatorIK () {
		if (rightHandIkTarget) {
			anim.SetIKPositionWeight (AvatarIKGoal.RightHand, 1);
			anim.SetIKPosition (AvatarIKGoal.RightHand, rightHandIkTarget.position);
			anim.SetIKRotationWeight (AvatarIKGoal.RightHand, 1);
			anim.SetIKRotation (AvatarIKGoal.RightHand, rightHandIkTarget.rotation);
		}
		if (leftHandIkTarget) {
			anim.SetIKPositionWeight (AvatarIKGoal.LeftHand, leftHandIKweight);
			anim.SetIKPosition (AvatarIKGoal.LeftHand, leftHandIkTarget.position);
			anim.SetIKRotationWeight (AvatarIKGoal.LeftHand, leftHandIKweight);
			anim.SetIKRotation (AvatarIKGoal.LeftHand, leftHandIkTarget.rotation);
		}
		if (leftElbowTarget) {
			anim.SetIKHintPositionWeight (AvatarIKHint.LeftElbow, 1);
			anim.SetIKHintPosition (AvatarIKHint.LeftElbow, leftElbowTarget.position);
		}
		if (rightElbowTarget) {
			anim.SetIKHintPositionWeight (AvatarIKHint.RightElbow, 1);
			anim.SetIKHintPosition (AvatarIKHint.RightElbow, rightElbowTarget.position);
		}

		// The head turns with full weight every frame, toward the weapon's look target when one is
		// set, otherwise toward the camera's look point held in StateManager.
		anim.SetLookAtWeight (1);
		if (overrideLookTarget)
			anim.SetLookAtPosition (overrideLookTarget.position);
		else
			anim.SetLookAtPosition (states.lookHitPosition);
	}
}
