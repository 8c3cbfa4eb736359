using UnityEngine;

/// <summary>
/// Feeds the player's Animator from the states every frame: Aim, WeaponType and Forward.
/// </summary>
public class HandleAnimations : MonoBehaviour {

	Animator anim;
	StateManager states;
	InputHandler inputHandler;

	void Start () {
		anim = GetComponent<Animator> ();
		states = GetComponent<StateManager> ();
		inputHandler = GetComponent<InputHandler> ();
	}

	void Update () {
		anim.SetBool ("Aim", states.aiming);
		anim.SetInteger ("WeaponType", states.weaponAnimType);
		anim.SetFloat ("Forward", inputHandler.vertical);
	}
}
