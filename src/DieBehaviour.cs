/*
 * An Animator state behaviour for the death state. On every frame of the state it stops shooting
 * and aiming on the player singletons and holds Reloading true. On exit it clears Reloading. Both
 * callbacks reset the audio manager's OnlyOnce flag.
 */
using UnityEngine;

public class DieBehaviour : StateMachineBehaviour {
	
	public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{


		CharacterAudioManager.Instance.OnlyOnce = false;
		if (HandleShooting.Instance.modelAnim != null) {
			HandleShooting.Instance.modelAnim.SetBool ("Shoot", false);
		}
		StateManager.Instance.actualShooting = false;
		if (StateManager.Instance.aiming) {
			StateManager.Instance.aiming = false;
		}

		animator.SetBool ("Reloading", true);

	}

	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		CharacterAudioManager.Instance.OnlyOnce = false;
		animator.SetBool ("Reloading", false);
	}

}
