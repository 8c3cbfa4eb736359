/*
 * Caches sibling player components in Start, which must run before Died. Died plays the death
 * sound, disables those components, plays the Die animation and drops the tag and layer to
 * defaults. Two seconds later it asks GameOverAndCompleteHandler for game over.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerHealth : MonoBehaviour {
	
	public Image  HealthBar;


	HandleAnimations handleAnimation;
	HandleShooting handleShooting;
	InputHandler inputHandler;
	PlayerMovement playerMovement;
	StateManager stateManager;
	CharacterAudioManager characterAudioManager;
	IKHandler ikHandler;
	WeaponManager weaponManager;
	ItemPickupBehaviour itemPickupBehavior;
	TimeManager timeManager;
	LookTarget lookTarget;

	PlayerHealth playerHealth;
	public GameObject BloodEffect;


	// Use this for initialization
	void Start () {

		handleAnimation = GetComponent<HandleAnimations> ();
		handleShooting = GetComponent<HandleShooting> ();
		ikHandler = GetComponent<IKHandler> ();
		inputHandler = GetComponent<InputHandler> ();
		playerMovement = GetComponent<PlayerMovement> ();
		stateManager = GetComponent<StateManager> ();
		characterAudioManager = GetComponent<CharacterAudioManager> ();
		weaponManager = GetComponent<WeaponManager> ();
		itemPickupBehavior = GetComponent<ItemPickupBehaviour> ();
		timeManager = GetComponent<TimeManager> ();
		lookTarget = GetComponent<LookTarget> ();
	}

	public void Died(){
	SoundEffectsHelper.Instance.PlayerDieSoundEffect ();

		handleAnimation.enabled = false;
		handleShooting.enabled = false;
		ikHandler.enabled = false;
		inputHandler.enabled = false;
		playerMovement.enabled = false;
		stateManager.enabled = false;
		characterAudioManager.enabled = false;
		weaponManager.enabled = false;
		itemPickupBehavior.enabled = false;
		timeManager.enabled = false;
		lookTarget.enabled = false;

		print ("DIE");
		transform.GetComponent<Animator> ().Play ("Die");
		// With tag and layer cleared, lookups by the player's tag or layer no longer match this
		// object.
		transform.tag = "Untagged";
		this.gameObject.layer = 0;

		// The 2-second delay leaves the Die animation running before GameOverFunc is called.
		Invoke ("GameOver", 2f);
	}

	void GameOver(){
		GameOverAndCompleteHandler.Instance.GameOverFunc ();
	}

	/// <summary>
	/// Hides BloodEffect 0.3 seconds after the call, through Invoke by method name.
	/// </summary>
	public void DeactiveBloodEffect(){  //for immortal
		Invoke ("DeactiveEffect", 0.3f);
	}
	void DeactiveEffect(){
		BloodEffect.gameObject.SetActive (false);
	}
}
