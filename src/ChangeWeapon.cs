/*
 * While the weapon-change animation state runs, each frame clears shooting and aiming in
 * StateManager and holds the animator's "Reloading" flag on; leaving the state clears the flag.
 */
using UnityEngine;

public class ChangeWeapon : StateMachineBehaviour {

	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		if (HandleShooting.Instance.modelAnim != null) {
			HandleShooting.Instance.modelAnim.SetBool ("Shoot", false);
		}
			
		StateManager.Instance.actualShooting = false;

		if (StateManager.Instance.aiming) {
			StateManager.Instance.aiming=false;
		}
		animator.SetBool ("Reloading", true);


	}
				
	override public void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		animator.SetBool ("Reloading", false);
	}


}
