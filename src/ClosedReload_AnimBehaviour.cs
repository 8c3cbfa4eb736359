/*
 * Keeps the player out of shooting and aiming for the length of a reload animation state, holding
 * "Reloading" true from entry and on every update until exit resets it.
 */
using UnityEngine;

public class ClosedReload_AnimBehaviour : StateMachineBehaviour {

	override public void	OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex){

				// Shoot is cleared only when HandleShooting has a model animator assigned.
				if (HandleShooting.Instance.modelAnim != null) {
						HandleShooting.Instance.modelAnim.SetBool ("Shoot", false);
				}
			
				StateManager.Instance.actualShooting = false;

				// Only entry requests the reload sound through CharacterAudioManager; the update
				// repeats the other steps but not this one.
				CharacterAudioManager.Instance.ReloadSound = true;
				CharacterAudioManager.Instance.OnlyOnce = true;
		
				if (StateManager.Instance.aiming) {
						StateManager.Instance.aiming = false;

				}
				animator.SetBool ("Reloading", true);

	}
				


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
