using UnityEngine;
using Pathfinding;

/// <summary>
/// Fires the weapon in hand while the player shoots: one shot per fireRate seconds, cast from the
/// bullet spawn point to the look point, or to the locked target. A hit lowers an enemy's health
/// bar, and a kill counts toward the objectives. An empty magazine reloads from the carried ammo.
/// </summary>
public class HandleShooting : MonoBehaviour {

	public static HandleShooting Instance;

	// WeaponManager copies these in from the weapon in hand.
	[HideInInspector] public Animator modelAnim;
	[HideInInspector] public Animator weaponAnim;
	[HideInInspector] public Transform bulletSpawnPoint;
	[HideInInspector] public float fireRate;
	[HideInInspector] public int curBullets;
	[HideInInspector] public int magazineBullets;
	[HideInInspector] public Transform caseSpawn;
	[HideInInspector] public ParticleSystem muzzle;
	[HideInInspector] public int carryingAmmo;

	StateManager states;
	CharacterAudioManager audioManager;
	Animator anim;
	float timer;

	void Awake () {
		Instance = this;
	}

	void Start () {
		states = GetComponent<StateManager> ();
		audioManager = GetComponent<CharacterAudioManager> ();
		anim = GetComponent<Animator> ();
	}

	void Update () {
		timer += Time.deltaTime;
		// The reload, weapon-change and death states hold Reloading while they run.
		bool reloading = anim.GetBool ("Reloading");

		if (states.actualShooting && !reloading && !states.meleeWeapon && curBullets > 0 && timer >= fireRate) {
			Shoot ();
			timer = 0;
		} else if (!states.actualShooting && modelAnim != null) {
			modelAnim.SetBool ("Shoot", false);
		}

		if (curBullets <= 0 && carryingAmmo > 0 && !reloading)
			Reload ();
	}

	void Shoot () {
		curBullets--;
		states.weaponManager.ReturnCurrentWeapon ().weaponStats.curBullets = curBullets;

		if (muzzle != null)
			muzzle.Play ();
		if (modelAnim != null)
			modelAnim.SetBool ("Shoot", true);
		if (PlayerPrefs.GetInt ("Sound") == 1)
			audioManager.gunSounds.Play ();

		Vector3 aimPoint = states.lookHitPosition;
		if (LookTarget.TargetLockedRef)
			aimPoint = LookTarget.Target.transform.position;

		RaycastHit hit;
		if (Physics.Raycast (bulletSpawnPoint.position, aimPoint - bulletSpawnPoint.position, out hit, Mathf.Infinity)) {
			if (hit.transform.gameObject.tag == "Enemy")
				HitEnemy (hit.transform.gameObject, false, hit.point);
			else if (hit.transform.gameObject.tag == "Head")
				HitEnemy (hit.transform.GetComponentInParent<EnemyHealth> ().gameObject, true, hit.point);
		}

		states.weaponManager.UpdateCanvasBullets ();
	}

	void HitEnemy (GameObject enemy, bool headShot, Vector3 point) {
		EnemyHealth enemyHealth = enemy.GetComponent<EnemyHealth> ();
		// An empty bar means the enemy is already dead, so it dies once.
		if (enemyHealth.HealthBar.fillAmount <= 0)
			return;

		if (headShot)
			enemyHealth.HealthBar.fillAmount = 0;
		else
			enemyHealth.HealthBar.fillAmount -= enemyHealth.HealthFloat;
		ParticleScript.Instance.BloodEffectMethod (point);

		if (enemyHealth.HealthBar.fillAmount <= 0) {
			print ("KILLED " + enemy.name);
			// A takedown that was aborted after its start has already removed AlertOtherEnemy.
			AlertOtherEnemy alertOtherEnemy = enemy.GetComponent<AlertOtherEnemy> ();
			if (alertOtherEnemy != null) {
				alertOtherEnemy.enabled = true;
				alertOtherEnemy.MoveTowardsPlayer ();
			}
			if (enemy.GetComponent<MineBotAI> () != null)
				enemy.GetComponent<MineBotAI> ().enabled = false;
			StealthKill.Instance.RemoveKilledEnemeyFromTheList (enemy);
			CountKill (enemy);
		}
	}

	/// <summary>
	/// The end of a stealth kill: the kill counts and nobody is alerted. The body leaves the Enemy
	/// tag and layer 9, as a shot one does, so no comrade takes it for a living one.
	/// </summary>
	public void StealthKillFunc (GameObject enemy) {
		enemy.GetComponent<EnemyHealth> ().HealthBar.fillAmount = 0;
		enemy.tag = "Untagged";
		enemy.layer = 0;
		CountKill (enemy);
	}

	/// <summary>
	/// Counts toward EnemyCount's kill-all objective and the legacy Victory count, and completes
	/// the objective of a major.
	/// </summary>
	void CountKill (GameObject enemy) {
		EnemyCount.Instance.Counter--;
		Victory.HowManyEnemies--;
		if (EnemyCount.Instance.Counter == 0 && EnemyCount.Instance.KillAllEnemies)
			EnemyCount.Instance.ActiveObjectivePanel ();

		FieldOfView fieldOfView = enemy.GetComponent<FieldOfView> ();
		if (fieldOfView != null && fieldOfView.MainObjective != null)
			fieldOfView.MainObjective.GetComponent<PointCollision> ().BulletHitObjective ();
	}

	/// <summary>
	/// Plays the reload state and fills the magazine from the carried ammo.
	/// </summary>
	void Reload () {
		anim.Play ("Reload");
		int bullets = Mathf.Min (magazineBullets - curBullets, carryingAmmo);
		curBullets += bullets;
		carryingAmmo -= bullets;

		WeaponReferenceBase weapon = states.weaponManager.ReturnCurrentWeapon ();
		weapon.weaponStats.curBullets = curBullets;
		weapon.carryingAmmo = carryingAmmo;
		states.weaponManager.UpdateCanvasBullets ();
	}
}
