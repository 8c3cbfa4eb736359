/*
 * Plays the shared action sound effect five seconds after start, then every fifteen seconds.
 */
using UnityEngine;

public class ActionSoundScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		InvokeRepeating ("ActionSoundEffect", 5.0f, 15.0f);
	}

	void ActionSoundEffect() {
		SoundEffectsHelper.Instance.ActionSoundEffect ();
	}
}
