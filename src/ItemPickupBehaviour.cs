using UnityEngine;

/// <summary>
/// On the pick-up button, takes a weapon lying within reach: a new one joins the carried weapons,
/// a carried one gives a magazine of ammo. Watching an ad also gives a magazine.
/// </summary>
public class ItemPickupBehaviour : MonoBehaviour {

	public static ItemPickupBehaviour Instance;

	public float pickUpDistance = 2f;

	WeaponManager weaponManager;

	void Awake () {
		Instance = this;
	}

	void Start () {
		weaponManager = GetComponent<WeaponManager> ();
	}

	void Update () {
		if (!ButtonController.PickUpWeapon)
			return;
		ButtonController.PickUpWeapon = false;

		Collider[] near = Physics.OverlapSphere (transform.position, pickUpDistance);
		for (int i = 0; i < near.Length; i++) {
			WeaponItem item = near [i].GetComponent<WeaponItem> ();
			if (item != null) {
				PickUp (item);
				return;
			}
		}
	}

	void PickUp (WeaponItem item) {
		WeaponReferenceBase weapon = weaponManager.ReturnWeaponWithID (item.weaponId);
		if (weaponManager.AvailableWeapons.Contains (weapon))
			AddMagazine (weapon);
		else
			weaponManager.AvailableWeapons.Add (weapon);

		print ("PICKED UP " + item.weaponId);
		Destroy (item.gameObject);
		weaponManager.UpdateCanvasBullets ();
	}

	public void WatchAdd_Pickup () {
		AddMagazine (weaponManager.ReturnCurrentWeapon ());
		weaponManager.UpdateCanvasBullets ();
	}

	void AddMagazine (WeaponReferenceBase weapon) {
		weapon.carryingAmmo += weapon.weaponStats.maxBullets;
	}
}
