/*
 * Runs one enemy's detection and shooting. Start reads the view radius, follow distance and
 * hits-per-damage from GameManager for the saved DifficultyLevel, then a coroutine calls
 * FindVisibleTargets every 0.7 seconds. That scan can wake MineBotAI from noise, chase the player
 * or send the unit back to its PathFollow start, and spread the alert to layer-9 colliders nearby.
 * When an object on layer 9 has a clear line to a layer-8 target inside its view cone, it turns to
 * face it and schedules EnemyRealeaseArrow. EnemySeesThePlayerStatic, GoTowardsPlayer and
 * GoTowardsOriginalPosition carry state from one scan to the next.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Pathfinding;

public class FieldOfView : MonoBehaviour
{
	/// <summary>
	/// Per-instance alert flag. It is set by this object's scan and by alerted neighbours, and
	/// cleared when a unit with a path falls beyond RangeToGoTowardPlayer.
	/// </summary>
	[HideInInspector]
	public	bool					EnemySeesThePlayerStatic;

	public	Transform				bulletSpawnPoint;

	public	GameObject				smokeParticle;

	public ParticleSystem[]	muzzle;

	public	AudioClip				ShotSound;
	public	AudioClip[]				DieSound;
	public	GameObject				PlayerRef;

	/// <summary>
	/// Radius of the OverlapSphere scan. It is assigned only in Start, so it stays 0 when
	/// DifficultyLevel is not 0, 1 or 2.
	/// </summary>
	private	float 					viewRadius;
	/// <summary>
	/// Full cone width in degrees; a target counts when its angle from forward is under half this,
	/// e.g. 120 accepts targets less than 60 degrees to either side.
	/// </summary>
	[Range(0,360)]
	public	float 					viewAngle;

	public	LayerMask 				targetMask;

	public	LayerMask 				obstacleMask;

	public LayerMask		EnemyMask;

	[HideInInspector]
	public	List<Transform> 		visibleTargets = new List<Transform>();

	private	WeaponScript				weaponScript;

	private	bool					Player_Sees_The_Enemy;

	private	bool					Enemy_Sees_The_Player;

	private	Transform				target;

	/// <summary>
	/// Static, so the last FieldOfView to run Awake sets it for every instance; the distance checks
	/// and EnemyRealeaseArrow all use it.
	/// </summary>
	public	static Transform 		PlayerAddress;														

	[HideInInspector]
	public	bool					RunScript = true;

	[HideInInspector]
	public	bool					DisableLookingAtDeadEnemy;

	[HideInInspector]
	public	GameObject				WhichEnemyIsDied;

	[HideInInspector]
	public	List<Transform> 		DiedEnemyTowardWhichEnemyMovesList = new List<Transform>();

	/// <summary>
	/// Starts true; the first sighting sets it false, which turns on FixedUpdate's facing and the
	/// follow-range check in the scan.
	/// </summary>
	[HideInInspector]
	public	bool					GoTowardsPlayer = true;

	private	float					RangeToGoTowardPlayer = 40f;

	[HideInInspector]
	public	GameObject				SwordsEnemyTarget;

	public	bool					GoTowardsOriginalPosition;

	private Vector3					targetDirection;
	
	private	Quaternion				targetRotation;

	private	PlayerHealth			playerHealth;

	/// <summary>
	/// Player hits counted since damage was last applied; reset to 0 each time damage lands.
	/// </summary>
	private	int						BulletHitCounter;

	private	int						HowManyBulletsDamagePlayer;

	public static bool Enemy_Is_In_Range_Of_Player = false;

	public	GameObject				EnemyHead;

	public	GameObject				MainObjective;

	/// <summary>
	/// PlayerRef must be assigned in the Inspector, since both Awake and Start dereference it.
	/// </summary>
	void Awake ()
	{
		Enemy_Is_In_Range_Of_Player = false;
		PlayerAddress = PlayerRef.transform;
	}
	void Start()
	{	
		// Values 0, 1 and 2 pick the GameState entry at that index. Any other value keeps
		// viewRadius 0, follow range 40 and threshold 0, so every hit then deals damage.
		if(PlayerPrefs.GetInt("DifficultyLevel") == 0)
		{
			viewRadius = GameManager.Instance.GameState[0].FieldOfView;

			RangeToGoTowardPlayer = GameManager.Instance.GameState[0].EnemyFollowDistance;

			HowManyBulletsDamagePlayer = GameManager.Instance.GameState[0].HowManyBulletDamagePlayer;
		}
		else if(PlayerPrefs.GetInt("DifficultyLevel") == 1)
		{
			viewRadius = GameManager.Instance.GameState[1].FieldOfView;

			RangeToGoTowardPlayer = GameManager.Instance.GameState[1].EnemyFollowDistance;

			HowManyBulletsDamagePlayer = GameManager.Instance.GameState[1].HowManyBulletDamagePlayer;
		}

		else if(PlayerPrefs.GetInt("DifficultyLevel") == 2)
		{
			viewRadius = GameManager.Instance.GameState[2].FieldOfView;

			RangeToGoTowardPlayer = GameManager.Instance.GameState[2].EnemyFollowDistance;

			HowManyBulletsDamagePlayer = GameManager.Instance.GameState[2].HowManyBulletDamagePlayer;
		}

		playerHealth = PlayerRef.GetComponent<PlayerHealth>();

		// weaponScript stays null when no child has WeaponScript; only PlayerRealeaseArrow uses
		// it.
		if(GetComponentInChildren<WeaponScript>() != null)
		{
			weaponScript =	GetComponentInChildren<WeaponScript>();
		}

		// Started by name with 0.7 as the delay, so StopCoroutine with the same name can end the
		// loop.
		StartCoroutine ("FindTargetsWithDelay", 0.7f);
	}
	void FixedUpdate()
	{
		// After the first sighting, the unit turns toward a layer-8 target's first child on every
		// physics step. The y component is zeroed so it turns without tilting.
		if(target != null && !GoTowardsPlayer )
		{
			if(target.transform.gameObject.layer == 8)
			{
				targetDirection = target.transform.transform.GetChild(0).transform.position - transform.position;

				targetRotation = Quaternion.LookRotation(new Vector3(targetDirection.x, 0, targetDirection.z));

				transform.rotation = targetRotation;
			}
		}
	}
	public	void Being_Strangled()
	{
		GetComponentInChildren<Animation>().Play("being_strangled");
	}
	IEnumerator FindTargetsWithDelay(float delay)
	{
		while(true)
		{
			yield return new WaitForSeconds(delay);

			FindVisibleTargets();
		}
	}

	void FindVisibleTargets()
	{
		// Noise check: within 10 units while RunningSound is set, the enemy is alerted without
		// needing line of sight.
		if(Vector3.Distance(transform.position, PlayerAddress.transform.position) <= 10f)
		{
			if(CharacterAudioManager.RunningSound)
			{
				EnemySeesThePlayerStatic = true;

				if(GetComponent<MineBotAI>() != null)
				{
					GetComponent<MineBotAI>().enabled = true;
					
					GetComponent<MineBotAI>().canMove = true;
				}
			}
		}

		if(EnemySeesThePlayerStatic)
		{			
			if(GetComponent<MineBotAI>() != null)
			{
				// While chasing, MineBotAI stays on inside RangeToGoTowardPlayer. Beyond that
				// range, only a unit with a path gives up and heads home; one without a path stays
				// alerted.
				if(GoTowardsPlayer == false)
				{			
						if(Vector3.Distance(transform.position, PlayerAddress.transform.position) <= RangeToGoTowardPlayer)
						{
							GetComponent<MineBotAI>().enabled = true;
							
							GetComponent<MineBotAI>().canMove = true;
						}
						else
						{
							if(GetComponent<PathFollow>() != null && GetComponent<PathFollow>().PathFolder != null)
							{
								EnemySeesThePlayerStatic = false;

								GoTowardsOriginalPosition = true;
							}
						}
				}
			}
		}
		else if(GoTowardsOriginalPosition)
		{
			print ("wtf-------------------------------------------------------------");

				// Return trip: MineBotAI is pointed at PathFolder and kept moving until within 2
				// units. Then PathFollow takes over from point 1, because index 0 of its path is
				// the folder itself.
				GetComponent<MineBotAI>().target = GetComponent<PathFollow>().PathFolder.transform.transform;
			
				float dist = Vector3.Distance(GetComponent<PathFollow>().PathFolder.transform.position, transform.position);
				
				if(dist < 2)
				{
					GoTowardsOriginalPosition = false;

					GetComponent<MineBotAI>().canMove = false;

					GetComponent<MineBotAI>().enabled = false;

					GetComponent<PathFollow>().enabled = true;

					GetComponent<PathFollow>().currentPoint = 1;

					if(GetComponentInChildren<Animation>() != null)
					{
						GetComponentInChildren<Animation>().Play("mixamo.com");
					}
				}
				else
				{
					GetComponent<MineBotAI>().enabled = true;

					GetComponent<MineBotAI>().canMove = true;
				}
		}

		// Rebuilt on every scan, so it holds only the targets fired on in this pass.
		visibleTargets.Clear ();

		Collider[] targetsInViewRadius = Physics.OverlapSphere (transform.position, viewRadius, targetMask);

		for(int i = 0; i < targetsInViewRadius.Length; i++)
		{
			// Because target is a field, after the loop it keeps the last collider examined, and
			// that is what FixedUpdate faces.
			target = targetsInViewRadius[i].transform;
			
			// An alerted unit points its own MineBotAI at the player and alerts each layer-9
			// collider in its radius. It also stops their paths and, if this unit has MineBotAI,
			// enables theirs.
			if(target.transform.gameObject.layer == 9)
			{
				if(GetComponent<FieldOfView>().EnemySeesThePlayerStatic)
				{
					if(GetComponent<MineBotAI>() != null)
					{
						GetComponent<MineBotAI>().target = PlayerRef.transform; 
					}
					
					if(target.GetComponent<FieldOfView>() != null)
					{
						target.GetComponent<FieldOfView>().EnemySeesThePlayerStatic = true;
					}
					
					if(target.GetComponent<PathFollow>() != null)
					{
						target.GetComponent<PathFollow>().enabled = false;
					}
					
					if(GetComponent<MineBotAI>() != null){
						
						if(target.GetComponent<MineBotAI>() != null)
						{
							target.GetComponent<MineBotAI>().enabled = true;
						}
					}	
				}
			}
			
			Vector3 directionToTarget = (target.position - transform.position).normalized;
			
			// Cone test first, then a raycast against obstacleMask that stops at the target's
			// distance, so obstacles behind the target don't block the view.
			if(Vector3.Angle(transform.forward, directionToTarget) < viewAngle / 2)
			{
				float distToTarget = Vector3.Distance(transform.position, target.position);
				
				if(!Physics.Raycast(transform.position, directionToTarget, distToTarget, obstacleMask))
				{
					if((transform.gameObject.layer == 9 && target.transform.gameObject.layer == 8))
					{
						if(StealthKill.Instance.Stealthkill)
						{
							StealthKill.Instance.DeactiveStealth();
						}
						
						GoTowardsOriginalPosition	= false;

						if(GetComponent<PathFollow>() != null)
						{						
							GetComponent<PathFollow>().enabled = false;
						} 

						EnemySeesThePlayerStatic = true;
						
						if(GetComponent<MineBotAI>() != null)
						{
							GetComponent<MineBotAI>().target = PlayerRef.transform;
							
							// The unit stands still while it can see the target; on a later scan
							// that loses sight, the follow-range check turns movement back on.
							GetComponent<MineBotAI>().canMove = false;
						}

						GoTowardsPlayer = false;

						if(GetComponent<MovementTowardsDiedSoldier>() != null)
						{
							GetComponent<MovementTowardsDiedSoldier>().enabled = false;
						}

						targetDirection = target.transform.transform.GetChild(0).transform.position - transform.position;

						targetRotation = Quaternion.LookRotation(new Vector3(targetDirection.x, 0, targetDirection.z));
						
						transform.rotation = targetRotation;

						// The shot comes 0.5 s later, before the next 0.7 s scan.
						Invoke("EnemyRealeaseArrow", 0.5f);

						visibleTargets.Add(target);
					}
				}
			}
		}
	}

	/// <summary>
	/// Turns an angle (0 = +z, 90 = +x) into a flat unit vector. A local angle first adds the
	/// current yaw, e.g. 30 with yaw 90 gives 120, about (0.87, 0, -0.5).
	/// </summary>
	Vector3 DirFromAngle(float angleInDegrees, bool angleIsGlobal)
	{
		if(!angleIsGlobal)
		{
			angleInDegrees += transform.eulerAngles.y;
		}
		
		return new Vector3(Mathf.Sin(angleInDegrees * Mathf.Deg2Rad), 0 ,Mathf.Cos(angleInDegrees * Mathf.Deg2Rad));
	}

	 /// <summary>
	 /// Faces the target selected through TargetPositionAccordintToMous, fires through weaponScript
	 /// (which must be set), and clears the shared in-range flag.
	 /// </summary>
	 void PlayerRealeaseArrow()
	{
		transform.LookAt(TargetPositionAccordintToMous.TargetWhichIsSelected_ByPlayer.transform.position);
		
		weaponScript.RealeaseArrow();
		
		Enemy_Is_In_Range_Of_Player = false;
		
		CancelInvoke("PlayerRealeaseArrow");
	}

	/// <summary>
	/// Always aims at PlayerAddress, whatever target was seen, and leaves target pointing at the
	/// player afterwards.
	/// </summary>
	void EnemyRealeaseArrow()
	{
		target = PlayerAddress;
		
		for(int m = 0; m < muzzle.Length; m++)
		{
			muzzle[m].Play();
		}
		
		Vector3 directionOfBullet = target.transform.position - bulletSpawnPoint.position;
		
		Quaternion bulletRotation = Quaternion.LookRotation(directionOfBullet);
		
		// Zeroing the quaternion's x and z keeps only its yaw parts, so the body turns without
		// pitching.
		bulletRotation.x = 0;
		
		bulletRotation.z = 0;
		
		transform.rotation = bulletRotation;
		
		// The direction is not normalised, so adding 1 aims the ray one unit above the player's
		// origin at the player's distance.
		directionOfBullet.y = directionOfBullet.y + 1;
		
		if(GetComponentInChildren<Animation>() != null)
		{
			GetComponentInChildren<Animation>().Play("firing_rifle");
		}
		
		Debug.DrawRay(bulletSpawnPoint.transform.position, directionOfBullet);
		
		RaycastHit hit;
		
		// The ray has unlimited range. The shot sound plays on any hit, but damage applies only
		// when the hit object is tagged Player.
		if(Physics.Raycast(bulletSpawnPoint.transform.position,directionOfBullet, out hit))
		{
			if(PlayerPrefs.GetInt("Sound") == 1)
			{
				GetComponent<AudioSource>().clip	 = ShotSound;
				 
				GetComponent<AudioSource>().spatialBlend = 1;

				GetComponent<AudioSource>().Play();
			}   

			if(hit.transform.gameObject.tag == "Player")
			{
				PainHud.Instance.targetTransform = transform;
				PainHud.Instance.OnlyOnce = true;
				
				// Example with a threshold of 3: hits 1 and 2 only count up. Hit 3 shows blood,
				// takes 0.05 off the bar and resets the counter, so a full bar of 1 lasts about 20
				// damaging hits.
				BulletHitCounter++;
				
				if(playerHealth != null)
				{
					if(HowManyBulletsDamagePlayer <= BulletHitCounter)
					{
						playerHealth.BloodEffect.gameObject.SetActive(true);
						
						playerHealth.DeactiveBloodEffect();
						
						BulletHitCounter = 0;
						
						playerHealth.HealthBar.fillAmount -=	0.05f;
						
						if(playerHealth.HealthBar.fillAmount <= 0)
						{
							playerHealth.Died();
						}
					}
				}
			}
        }   

		// Also drops any other shot still queued on this object.
		CancelInvoke("EnemyRealeaseArrow");
		
		Player_Sees_The_Enemy = false;
	}
}
