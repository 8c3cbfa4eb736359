using UnityEngine;

/// <summary>
/// The player's shared state: InputHandler writes it, the other player scripts read it. It also
/// runs the weapons, with WeaponManager.Init at Start and Tick every frame.
/// </summary>
public class StateManager : MonoBehaviour {

	public static StateManager Instance;

	// Starts in walk mode, as ButtonController's Walk does.
	public bool walk = true;
	public bool aiming;
	public bool actualShooting;
	public Vector3 lookHitPosition;
	public int weaponAnimType;
	public bool meleeWeapon;

	[HideInInspector]
	public WeaponManager weaponManager;

	void Awake () {
		Instance = this;
	}

	void Start () {
		weaponManager = GetComponent<WeaponManager> ();
		weaponManager.Init ();
	}

	void Update () {
		weaponManager.Tick ();
	}
}
