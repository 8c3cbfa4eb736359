using UnityEngine;

/// <summary>
/// One weapon's parts and numbers, on the weapon; WeaponManager hands them to the player's scripts
/// when the weapon is taken in hand.
/// </summary>
public class WeaponReferenceBase : MonoBehaviour {

	public string weaponID;
	public GameObject weaponModel;
	public GameObject ikHolder;
	public GameObject holsterWeapon;
	public int animType;
	public bool meeleWeapon;

	public Transform rightHandTarget;
	public Transform leftHandTarget;
	public Transform lookTarget;
	public Transform leftElbowTarget;
	public Transform rightElbowTarget;
	public Animator modelAnimator;
	public bool dis_LHIK_notAiming;

	public WeaponStats weaponStats = new WeaponStats ();
	public Transform bulletSpawner;
	public Transform casingSpawner;
	public ParticleSystem muzzle;
	public int carryingAmmo;
}
