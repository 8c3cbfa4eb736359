/*
 * Builds the in-game scene as inactive object trees: the constructor wires the HUD under Canvas,
 * the camera rig, the player through BuildPlayer, the first level's ground and enemy container,
 * and GameManager's per-level fields. AddEnemy and AddCheckpoints extend level 1 before Start,
 * while nothing has woken yet, so every script sees its fields filled when it first runs. Start
 * switches on only the Canvas, CameraHolder and GameManager roots, in that order; PlayerControls
 * and Level_1 stay inactive here. AimAtEnemy drives the aim input and steps frames until the
 * crosshair's top bar turns red.
 */
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The "Level" scene: GameManager with the ten levels (level 1 holds the enemies under an
/// EnemyCount and, when asked for, the checkpoints), the player with its scripts and the six
/// weapons, the camera, and the HUD the scripts write to. Enemies and checkpoints are added before
/// Start; Start activates the scene as Unity loads it.
/// </summary>
public class LevelScene
{
	/// <summary>
	/// The order is shared: the weapon icons, the six weapon objects and the magazine sizes in
	/// BuildPlayer are all built by index from this array.
	/// </summary>
	public static readonly string[] WeaponIDs = { "COLT", "AK-47", "UMP", "MG-42", "Shotgun", "M16" };

	/// <summary>
	/// Field initialisers run before the constructor body, so these five roots already exist,
	/// inactive, when the wiring below starts.
	/// </summary>
	public readonly GameObject Canvas = Build.Root("Canvas");
	public readonly GameObject CameraHolder = Build.Root("CameraHolder");
	public readonly GameObject Managers = Build.Root("GameManager");
	public readonly GameObject PlayerControls = Build.Root("PlayerControls");
	public readonly GameObject Level1 = Build.Root("Level_1");
	public readonly GameObject Player;
	public readonly GameObject Enemies;
	public readonly GameObject Terrain;
	public readonly GameManager GameManager;
	public readonly EnemyCount EnemyCount;
	public readonly WeaponManager Weapons;
	public readonly PlayerHealth Health;
	public readonly StealthKill Stealth;
	public readonly ButtonController Buttons;
	public readonly GameOverAndCompleteHandler EndPanels;
	public readonly Camera Camera;
	public readonly Text AmmoText;
	public readonly GameObject WeaponIcons;
	public readonly GameObject ObjectivePanel;
	public readonly GameObject KillAllObjective;
	public readonly GameObject LockCursor;
	public readonly Image Crosshair;
	public readonly GameObject HUDButtons;
	public readonly SettingScript Settings;
	public readonly ButtonScript PauseMenu;
	public readonly AudioClip ReloadClip = Build.Clip("Reload");
	/// <summary>
	/// Seven materials, named Skybox1 to Skybox7 in the constructor.
	/// </summary>
	public readonly Material[] Skyboxes = new Material[7];
	public readonly List<GameObject> Checkpoints = new List<GameObject>();
	public readonly List<GameObject> CheckpointObjectives = new List<GameObject>();

	public LevelScene()
	{
		Build.Sounds(Canvas);
		Buttons = Build.Child<ButtonController>(Canvas, "Buttons");
		HUDButtons = Buttons.gameObject;
		// Starts hidden.
		Buttons.StealthKillObj = Build.Image(HUDButtons, "StealthKillButton", null, false).gameObject;
		Buttons.WalkTexture = Build.Sprite("Walk");
		Buttons.RunTexture = Build.Sprite("Run");
		// The walk/run button starts by showing the run sprite.
		Buttons.WalkAndRunObj = Build.Image(HUDButtons, "WalkAndRun", Buttons.RunTexture).gameObject;
		Buttons.DefaultTexture = Build.Sprite("SettingClosed");
		Buttons.ClickTexture = Build.Sprite("SettingOpen");
		Buttons.SettingSliderButton = Build.Image(HUDButtons, "SettingSlider", Buttons.DefaultTexture).gameObject;
		// The fire button must exist before the settings panel, which takes it as an argument.
		GameObject fire = Build.Child<FireButton>(HUDButtons, "FireButton").gameObject;
		Settings = Build.Settings(Canvas, fire);
		Buttons.SettingPanel = Settings.gameObject;
		AmmoText = Build.Child<Text>(Canvas, "AmmoText");
		WeaponIcons = Build.Child(Canvas, "WeaponIcons");
		// One image per weapon, named by its ID and in WeaponIDs order.
		foreach (string id in WeaponIDs) Build.Image(WeaponIcons, id);
		Crosshair = Build.Image(Canvas, "Crosshair");
		// Top is the crosshair's child 0, whose colour AimAtEnemy watches for red.
		Build.Image(Crosshair.gameObject, "Top");
		Build.Image(Crosshair.gameObject, "Bottom");
		// Starts hidden; Crosshair.Update shows it and parents it to a locked enemy.
		LockCursor = Build.Child(Canvas, "LockCursor", Vector3.zero, false);
		Crosshair.gameObject.AddComponent<Crosshair>().TargetCursor = LockCursor;
		PauseMenu = Canvas.AddComponent<ButtonScript>();
		PauseMenu.PausePanel = new[] { Build.Child(Canvas, "PausePanel", Vector3.zero, false) };
		PauseMenu.GameOverPanel = Build.Child(Canvas, "GameOverPanel", Vector3.zero, false);
		PauseMenu.LoadingPanel = Build.Child(Canvas, "LoadingPanel", Vector3.zero, false);
		PauseMenu.WatchAddButton = Build.Child(Canvas, "WatchAdButton");
		PauseMenu.MiniMapObj = new[] { Build.Child(Canvas, "MiniMap") };
		ObjectivePanel = Build.Child(Canvas, "ObjectivePanel", Vector3.zero, false);
		GameObject objectives = Build.Child(ObjectivePanel, "Objectives");
		KillAllObjective = Objective(objectives, "KillAllEnemies");
		EndPanels = Canvas.AddComponent<GameOverAndCompleteHandler>();
		GameObject end = Build.Child(Canvas, "EndPanels", Vector3.zero, false);
		EndPanels.GameOver = Build.Image(end, "GameOver", null, false).gameObject;
		EndPanels.GameComplete = Build.Image(end, "GameComplete", null, false).gameObject;
		EndPanels.RateUsPanel = Build.Child(Canvas, "RateUs", Vector3.zero, false);
		EndPanels.GameObjectsWhichYouWantTo_Disable = new[] { HUDButtons, Crosshair.gameObject, AmmoText.gameObject };
		// An inactive root that is never switched on here, so it serves only as a template.
		GameObject bloodPrefab = Build.Root("BloodEffect");
		Build.Child<ParticleScript>(Canvas, "Particles").BloodEffect = bloodPrefab;
		PainHud pain = Build.Child<PainHud>(Canvas, "PainHud");
		pain.Child = new[] { Build.Child<Renderer>(pain.gameObject, "Arrow").gameObject };

		GameObject pivot = Build.Child(CameraHolder, "Pivot");
		// The camera sits 1.6 up and 3 back from the pivot that FreeCameraLook turns.
		GameObject cam = Build.Child(pivot, "Main Camera", new Vector3(0, 1.6f, -3));
		cam.tag = "MainCamera";
		Camera = cam.AddComponent<Camera>();
		cam.AddComponent<AudioListener>();
		FreeCameraLook look = CameraHolder.AddComponent<FreeCameraLook>();
		look.pivot = pivot.transform;

		// BuildPlayer reads the crosshair, lock cursor, ammo text, weapon icons, camera holder and
		// canvas, so it must run after all of them are built.
		Player = BuildPlayer();
		look.target = Player.transform;
		Weapons = Player.GetComponent<WeaponManager>();
		Health = Player.GetComponent<PlayerHealth>();
		// includeInactive is true, so the lookup finds the StealthKill child even though the
		// player's root is still inactive.
		Stealth = Player.GetComponentsInChildren<StealthKill>(true)[0];

		Terrain = Build.Child(Level1, "Terrain");
		// A 1-unit-thick slab centred at y = -0.5, so its top face is the y = 0 ground plane, 400
		// by 400 wide.
		Build.Box(Terrain, new Vector3(0, -0.5f, 0), new Vector3(400, 1, 400));
		Enemies = Build.Child(Level1, "Enemies");
		EnemyCount = Enemies.AddComponent<EnemyCount>();
		EnemyCount.KillAllEnemies = true;
		EnemyCount.ObjectiveKillAllEnemies = KillAllObjective;
		EnemyCount.AllObjectivesCompletes = new[] { KillAllObjective.transform.GetChild(0).gameObject };

		GameManager = Managers.AddComponent<GameManager>();
		// Three GameStates, each set through State's positional arguments; the first gives field
		// of view 25, follow distance 40, alert distance 20, 3 bullets per damage and damage 0.4.
		GameManager.GameState = new[] { State(25, 40, 20, 3, 0.4f), State(35, 50, 30, 2, 0.3f), State(45, 60, 40, 1, 0.2f) };
		GameManager.Level_1 = Level1;
		// Levels 2 to 10 are empty inactive roots.
		GameManager.Level_2 = Build.Root("Level_2");
		GameManager.Level_3 = Build.Root("Level_3");
		GameManager.Level_4 = Build.Root("Level_4");
		GameManager.Level_5 = Build.Root("Level_5");
		GameManager.Level_6 = Build.Root("Level_6");
		GameManager.Level_7 = Build.Root("Level_7");
		GameManager.Level_8 = Build.Root("Level_8");
		GameManager.Level_9 = Build.Root("Level_9");
		GameManager.Level_10 = Build.Root("Level_10");
		GameManager.First_Terrain = Terrain;
		GameManager.PlayerControls = new[] { Player };
		// Ten entries, all the zero vector.
		GameManager.Player_Positions_AcordToLevel = new Vector3[10];
		for (int i = 0; i < 7; i++) Skyboxes[i] = new Material { name = "Skybox" + (i + 1) };
		GameManager.Skybox_According_To_Level = Skyboxes;
	}

	/// <summary>
	/// Maps positional arguments onto GameStates fields in the order view, follow, alert, bullets
	/// per damage, damage.
	/// </summary>
	static GameManager.GameStates State(float view, float follow, float alert, int bulletsPerDamage, float damage) =>
		new GameManager.GameStates { FieldOfView = view, EnemyFollowDistance = follow, AlertOtherEnemyDistance = alert, HowManyBulletDamagePlayer = bulletsPerDamage, EnemyDamage = damage };

	/// <summary>An objective line on the objective panel; child 0 is its tick.</summary>
	static GameObject Objective(GameObject list, string name)
	{
		GameObject line = Build.Child(list, name);
		Build.Child(line, "Tick", Vector3.zero, false);
		return line;
	}

	GameObject BuildPlayer()
	{
		GameObject player = Build.Child(PlayerControls, "Player");
		player.tag = "Player";
		// Layer 8 is one of the two layers in each enemy's FieldOfView target mask.
		player.layer = 8;
		Build.Child(player, "Chest", new Vector3(0, 1.4f, 0));
		GameObject stealth = Build.Child(player, "StealthKill");
		// Layer 2 is Unity's Ignore Raycast layer, which Physics.DefaultRaycastLayers (used by
		// LookTarget below) leaves out, so aim rays pass through this reach trigger.
		stealth.layer = 2;
		// A trigger sphere of radius 1.5, centred 1 up and 0.5 ahead of the player.
		SphereCollider reach = stealth.AddComponent<SphereCollider>();
		reach.center = new Vector3(0, 1, 0.5f);
		reach.radius = 1.5f;
		reach.isTrigger = true;
		StealthKill stealthKill = stealth.AddComponent<StealthKill>();
		stealthKill.DisableButtonsDuringStealthKill = new[] { Crosshair.gameObject };
		stealthKill.EnableGameObjectDuringStealthKill = new GameObject[0];

		// The body box is 1 by 2 by 1 and centred 1 up, so it spans y 0 to 2.
		Build.Box(player, new Vector3(0, 1, 0), new Vector3(1, 2, 1));
		Animator animator = player.AddComponent<Animator>();
		animator.AddState("Locomotion Rifle");
		// Reload carries ClosedReload_AnimBehaviour, DrawWeapon ChangeWeapon and Die DieBehaviour;
		// Strangle and Pickup have no behaviour.
		animator.AddState("Reload", new ClosedReload_AnimBehaviour(), 1.5f);
		animator.AddState("DrawWeapon", new ChangeWeapon(), 0.5f);
		animator.AddState("Die", new DieBehaviour());
		animator.AddState("Strangle", null, 3);
		animator.AddState("Pickup", null, 1.5f);
		// This single source becomes CharacterAudioManager's gun source.
		AudioSource gun = player.AddComponent<AudioSource>();
		player.AddComponent<StateManager>();
		player.AddComponent<InputHandler>();
		player.AddComponent<PlayerMovement>();
		player.AddComponent<HandleAnimations>();
		player.AddComponent<IKHandler>();
		CharacterAudioManager audio = player.AddComponent<CharacterAudioManager>();
		audio.gunSounds = gun;
		audio.reloadClip = ReloadClip;
		player.AddComponent<HandleShooting>();
		WeaponManager weapons = player.AddComponent<WeaponManager>();
		weapons.CanvasWeaponText = AmmoText.gameObject;
		weapons.CanvasWeaponImage = WeaponIcons;
		weapons.CameraHolderForWeaponOffset = CameraHolder;
		GameObject holder = Build.Child(player, "Weapons");
		int[] magazines = { 12, 30, 25, 50, 8, 30 };
		// Fire rate rises by 0.02 per index: COLT gets 0.1 and M16, at index 5, gets 0.1 + 0.1 =
		// 0.2.
		for (int i = 0; i < WeaponIDs.Length; i++) weapons.Weapons.Add(Weapon(holder, WeaponIDs[i], magazines[i], 0.1f + 0.02f * i));
		// Unarmed is built under the same holder but is not added to the Weapons list, and no
		// weapon stats are set for it.
		weapons.unarmed = Build.Child<WeaponReferenceBase>(holder, "Unarmed");
		weapons.unarmed.weaponID = "Unarmed";
		weapons.unarmed.weaponModel = Build.Child(weapons.unarmed.gameObject, "Model");
		weapons.unarmed.ikHolder = Build.Child(weapons.unarmed.gameObject, "IK");
		player.AddComponent<ItemPickupBehaviour>();
		player.AddComponent<TimeManager>();
		LookTarget lookTarget = player.AddComponent<LookTarget>();
		lookTarget.TargetCursor = LockCursor;
		lookTarget.layermask = Physics.DefaultRaycastLayers;
		PlayerHealth health = player.AddComponent<PlayerHealth>();
		health.HealthBar = Build.Image(Canvas, "HealthBar");
		// The hurt overlay starts hidden.
		health.BloodEffect = Build.Child(Canvas, "HurtEffect", Vector3.zero, false);
		player.AddComponent<CursorAndEnemyHealthEnable>().Cursor = Crosshair.gameObject;
		return player;
	}

	/// <summary>
	/// Builds one weapon under holder: model with animator, IK rig with hand targets, holster, and
	/// a bullet spawner with a muzzle particle system.
	/// </summary>
	static WeaponReferenceBase Weapon(GameObject holder, string id, int magazine, float fireRate)
	{
		WeaponReferenceBase weapon = Build.Child<WeaponReferenceBase>(holder, id);
		GameObject g = weapon.gameObject;
		weapon.weaponID = id;
		weapon.weaponModel = Build.Child(g, "Model");
		weapon.modelAnimator = weapon.weaponModel.AddComponent<Animator>();
		weapon.ikHolder = Build.Child(g, "IK");
		weapon.ikHolder.AddComponent<Animator>();
		weapon.rightHandTarget = Build.Child(weapon.ikHolder, "RightHand", new Vector3(0.3f, 1.3f, 0.3f)).transform;
		weapon.leftHandTarget = Build.Child(weapon.ikHolder, "LeftHand", new Vector3(0.2f, 1.35f, 0.6f)).transform;
		weapon.holsterWeapon = Build.Child(g, "Holster");
		// The spawner sits 0.3 right, 1.4 up and 0.9 ahead, near the hand targets above.
		weapon.bulletSpawner = Build.Child(g, "BulletSpawner", new Vector3(0.3f, 1.4f, 0.9f)).transform;
		weapon.muzzle = Build.Child<ParticleSystem>(weapon.bulletSpawner.gameObject, "Muzzle");
		weapon.weaponStats.curBullets = magazine;
		weapon.weaponStats.maxBullets = magazine;
		weapon.weaponStats.fireRate = fireRate;
		weapon.weaponStats.shootSound = Build.Clip(id + "Shot");
		// Spare ammo is three magazines, so COLT with 12 rounds carries 36.
		weapon.carryingAmmo = magazine * 3;
		return weapon;
	}

	/// <summary>
	/// An enemy on layer 9, tagged Enemy, facing yaw degrees: sight, health, alerts, a chase AI and
	/// a patrol along path when there is one; its back for stealth kills (with the point the camera
	/// looks at during one), its head seven levels down for head shots, its health bar over it.
	/// </summary>
	public GameObject AddEnemy(string name, Vector3 position, float yaw = 0, params Vector3[] path)
	{
		GameObject enemy = Build.Root(name);
		enemy.tag = "Enemy";
		enemy.layer = 9;
		// World position and yaw are set before parenting; assigning Transform.parent keeps the
		// world pose.
		enemy.transform.position = position;
		enemy.transform.rotation = Quaternion.Euler(0, yaw, 0);
		Build.Box(enemy, new Vector3(0, 1, 0), new Vector3(1, 2, 1));
		enemy.AddComponent<AudioSource>();
		GameObject model = Build.Child(enemy, "Model");
		model.AddComponent<Animation>();
		GameObject bone = Build.Child(model, "Hips", new Vector3(0, 1, 0));
		Build.Child<Renderer>(model, "Body");
		// Each of Spine, Spine1, Spine2 and Neck nests under the previous bone 0.15 higher, so the
		// head ends 1 + 4 × 0.15 + 0.25 = 1.85 above the model.
		foreach (string part in new[] { "Spine", "Spine1", "Spine2", "Neck" }) bone = Build.Child(bone, part, new Vector3(0, 0.15f, 0));
		GameObject head = Build.Child(bone, "Head", new Vector3(0, 0.25f, 0));
		head.tag = "Head";
		head.AddComponent<SphereCollider>().radius = 0.2f;
		GameObject gun = Build.Child(model, "Gun", new Vector3(0.3f, 1.4f, 0.4f));
		// The back trigger box is 1 by 2 by 2, centred 1 up, with its object 1.2 behind the enemy,
		// so it spans enemy-local z -2.2 to -0.2; layer 2 keeps it out of default raycasts.
		GameObject back = Build.Child(enemy, "EnemyBack", new Vector3(0, 0, -1.2f));
		back.layer = 2;
		Build.Box(back, new Vector3(0, 1, 0), new Vector3(1, 2, 2), true);
		back.AddComponent<EnemyBack>().Gun = gun;
		// Offset 1.2 forward from the back, this target sits 1.6 above the enemy's own origin.
		Build.Child(back, "CameraTarget", new Vector3(0, 1.6f, 1.2f));
		// The overhead health bar canvas starts hidden, 2.3 above the enemy.
		GameObject bars = Build.Child(enemy, "HealthBarCanvas", new Vector3(0, 2.3f, 0), false);

		FieldOfView sight = enemy.AddComponent<FieldOfView>();
		sight.PlayerRef = Player;
		sight.bulletSpawnPoint = Build.Child(gun, "BulletSpawner", new Vector3(0, 0.1f, 0.4f)).transform;
		sight.muzzle = new[] { Build.Child<ParticleSystem>(gun, "Muzzle") };
		sight.ShotSound = Build.Clip("EnemyShot");
		sight.viewAngle = 90;
		// Targets are layers 8 (the player) and 9 (enemies); only layer 10 blocks sight.
		sight.targetMask = (1 << 8) | (1 << 9);
		sight.obstacleMask = 1 << 10;
		PathFollow patrol = enemy.AddComponent<PathFollow>();
		patrol.speed = 2;
		patrol.LookAtMovement = true;
		if (path.Length > 0)
		{
			patrol.Movement = true;
			// The path holder goes under Level_1 rather than the enemy, so its points stay put
			// while the enemy walks; its points are set by world position.
			patrol.PathFolder = Build.Child(Level1, name + "Path", path[0]).transform;
			foreach (Vector3 point in path) Build.Child(patrol.PathFolder.gameObject, "Point").transform.position = point;
		}
		enemy.AddComponent<EnemyHealth>().HealthBar = Build.Image(bars, "HealthBar");
		enemy.AddComponent<AlertOtherEnemy>();
		// The chase AI is added disabled.
		enemy.AddComponent<MineBotAI>().enabled = false;
		enemy.AddComponent<Seeker>();
		enemy.AddComponent<FunnelModifier>();
		enemy.transform.parent = Enemies.transform;
		enemy.SetActive(true);
		return enemy;
	}

	/// <summary>
	/// Checkpoints in order, each under its own holder beneath a PointsCollection: a trigger with
	/// three effects, its minimap icon and its line on the objective panel. The first is shown.
	/// </summary>
	public PointsCollection AddCheckpoints(params Vector3[] positions)
	{
		GameObject route = Build.Child(Level1, "Checkpoints");
		PointsCollection points = route.AddComponent<PointsCollection>();
		points.Points = new GameObject[positions.Length];
		for (int i = 0; i < positions.Length; i++)
		{
			// Each holder is active, but only the first point is; for three positions, Point1 is
			// on and Point2 and Point3 start hidden.
			GameObject point = Build.Child(Build.Child(route, "Holder" + (i + 1)), "Point" + (i + 1), Vector3.zero, i == 0);
			point.transform.position = positions[i];
			Build.Box(point, new Vector3(0, 1, 0), new Vector3(2, 2, 2), true);
			for (int e = 0; e < 3; e++) Build.Child<ParticleSystem>(point, "Effect" + e);
			PointCollision checkpoint = point.AddComponent<PointCollision>();
			// Each map icon is a separate active child of Canvas, with a minimap item under it.
			checkpoint.MapIcon = Build.Child(Canvas, "MapIcon" + (i + 1));
			Build.Child<bl_MiniMapItem>(checkpoint.MapIcon, "Icon");
			// The checkpoint's objective line is added next to KillAllEnemies under Objectives,
			// with its own hidden tick as child 0.
			checkpoint.Objective_Which_Is_Completed = Objective(KillAllObjective.transform.parent.gameObject, "Checkpoint" + (i + 1));
			points.Points[i] = point;
			Checkpoints.Add(point);
			CheckpointObjectives.Add(checkpoint.Objective_Which_Is_Completed);
		}
		return points;
	}

	/// <summary>
	/// The user's aim: holds the aim button, lets the camera take the weapon's aim offset, then turns
	/// with the mouse until the crosshair turns red on an enemy.
	/// </summary>
	public void AimAtEnemy(float mouseX = 0.5f)
	{
		// Mouse button 1 is held down, and 0.1 seconds pass so the camera can take the aim offset
		// before turning starts.
		Input.SetMouseButton(1, true);
		Engine.Run(0.1f);
		// At most 500 frames; if the top bar never turns red, the loop ends with no error and the
		// aim still held.
		for (int frame = 0; frame < 500 && Crosshair.transform.GetChild(0).GetComponent<Image>().color != Color.red; frame++)
		{
			Input.SetAxis("Mouse X", mouseX);
			Engine.Step();
		}
		// Only the turn stops; the aim button stays held until the caller releases it.
		Input.SetAxis("Mouse X", 0);
	}

	/// <summary>Activates the scene as Unity loads it: the HUD and camera, then GameManager, which
	/// shows the chosen level and the player.</summary>
	public void Start()
	{
		// HUD first, then camera, then GameManager.
		Canvas.SetActive(true);
		CameraHolder.SetActive(true);
		Managers.SetActive(true);
	}
}
