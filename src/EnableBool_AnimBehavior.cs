/*
 * Sets the named Animator bool to status when the state is entered, and sets it to the opposite
 * value on exit when resetOnExit is true.
 */
using UnityEngine;

public class EnableBool_AnimBehavior : StateMachineBehaviour
{
	public string boolName;
	public bool status;
	public bool resetOnExit;

	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		animator.SetBool (boolName,status);
	}

	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		if (resetOnExit) {
			animator.SetBool (boolName,!status);
		}
	}

}
