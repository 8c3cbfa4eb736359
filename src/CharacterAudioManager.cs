using UnityEngine;

/// <summary>
/// The player's sounds: the gun, whose clip WeaponManager sets per weapon, the reload clip, once
/// per reload, and the running feet, which enemies hear through RunningSound.
/// </summary>
public class CharacterAudioManager : MonoBehaviour {

	public static CharacterAudioManager Instance;

	/// <summary>
	/// True while the player runs with RunSoundFoot on; FieldOfView listens for it.
	/// </summary>
	public static bool RunningSound;

	public AudioSource gunSounds;
	public AudioClip reloadClip;

	// ClosedReload_AnimBehaviour sets both as a reload starts; a weapon switch mutes ReloadSound
	// for a while.
	[HideInInspector] public bool ReloadSound = true;
	[HideInInspector] public bool OnlyOnce;
	[HideInInspector] public bool RunSoundFoot = true;

	StateManager states;
	InputHandler inputHandler;

	void Awake () {
		Instance = this;
	}

	void Start () {
		states = GetComponent<StateManager> ();
		inputHandler = GetComponent<InputHandler> ();
	}

	void Update () {
		if (ReloadSound && OnlyOnce) {
			AudioSource.PlayClipAtPoint (reloadClip, transform.position);
			OnlyOnce = false;
		}

		bool moving = inputHandler.horizontal != 0 || inputHandler.vertical != 0;
		RunningSound = moving && !states.walk && RunSoundFoot;
	}
}
