/*
 * Combat tests for a shooter level. Each test builds a LevelScene, places enemies with AddEnemy
 * and starts the level. It then drives the player through the inherited AimAtEnemy and Fire
 * helpers and advances time with Engine.Step and Engine.Run. The asserts read what the scene
 * shows: the ammo text as magazine/carried, an enemy's health-bar fill and whether the bar's
 * parent is shown, tags, layers, FieldOfView flags, a few static lock flags and which AI
 * components are enabled. A value set through the Input stub stays until it is set again, so tests
 * that swing Mouse X set it back to 0 themselves.
 */
using System.Linq;
using Pathfinding;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CombatTests : SceneTest
{
	/// <summary>
	/// Counts spawned blood effects by the "(Clone)" name a copy gets; the tests read this as one
	/// effect per hit.
	/// </summary>
	static int Blood() => GameObject.FindGameObjectsWithTag("Untagged").Count(g => g.name == "BloodEffect(Clone)");

	/// <summary>
	/// The image an enemy's EnemyHealth points to; its parent object is what shows or hides, so
	/// visibility is checked on the parent.
	/// </summary>
	static Image Bar(GameObject enemy) => enemy.GetComponent<EnemyHealth>().HealthBar;

	/// <summary>A wall on the obstacle layer that the enemies' sight checks.</summary>
	static void Wall(LevelScene level, Vector3 position)
	{
		GameObject wall = Build.Child(level.Level1, "Wall", position);
		wall.layer = 10;
		// Offset 1 up and sized 4 wide, 2 high and 1 deep, so the box stands on the ground up to a
		// height of 2.
		Build.Box(wall, new Vector3(0, 1, 0), new Vector3(4, 2, 1));
	}

	[Fact]
	public void AimedShotsSpendBulletsAtTheFireRateAndLowerTheEnemysBar()
	{
		LevelScene level = Level();
		GameObject enemy = level.AddEnemy("Enemy", new Vector3(0, 0, 12));
		level.Start();
		level.AimAtEnemy();
		// Aiming alone shows the target's health bar, before any shot.
		Assert.True(Bar(enemy).transform.parent.gameObject.activeSelf);

		// Firing for 0.3 s spends two bullets (50/150 to 48/150). Each hit takes 0.4 off the bar,
		// so 1 − 2 × 0.4 = 0.2, with one blood effect per hit; the single hit in the auto-target
		// test (1 to 0.6) shows the same step.
		Fire(0.3f);
		Assert.Equal("48/150", level.AmmoText.text);
		Assert.Equal(0.2f, Bar(enemy).fillAmount, 3);
		Assert.Equal(2, Blood());
		Assert.True(level.Player.GetComponent<AudioSource>().isPlaying);
		Assert.True(level.Weapons.ReturnCurrentWeapon().muzzle.isPlaying);

		// A large Mouse X swing for one frame turns the aim off the enemy; zeroing the axis keeps
		// the aim there.
		Input.SetAxis("Mouse X", 20);
		Engine.Step();
		Input.SetAxis("Mouse X", 0);
		Engine.Step();
		// Off target, the crosshair's first child image is back to white.
		Assert.Equal(Color.white, level.Crosshair.transform.GetChild(0).GetComponent<Image>().color);
		// The bar stays up for a moment after the aim leaves and is hidden within the next 0.2 s.
		Assert.True(Bar(enemy).transform.parent.gameObject.activeSelf);
		Engine.Run(0.2f);
		Assert.False(Bar(enemy).transform.parent.gameObject.activeSelf);
	}

	[Fact]
	public void AimingFromOneEnemyToTheNextMovesTheHealthBarWithTheAim()
	{
		LevelScene level = Level();
		GameObject first = level.AddEnemy("First", new Vector3(0, 0, 12));
		// 1.5 units to the right at the same depth, so a small turn carries the aim across.
		GameObject second = level.AddEnemy("Second", new Vector3(1.5f, 0, 12));
		level.Start();
		level.AimAtEnemy();
		Assert.True(Bar(first).transform.parent.gameObject.activeSelf);

		Input.SetAxis("Mouse X", 0.5f);
		// Turns slowly and steps until the second bar appears, capped at 100 frames so a miss
		// fails on the asserts instead of looping forever.
		for (int frame = 0; frame < 100 && !Bar(second).transform.parent.gameObject.activeSelf; frame++) Engine.Step();
		Input.SetAxis("Mouse X", 0);
		Engine.Run(0.3f);
		// Once the aim has moved on, the first bar is hidden and only the second shows.
		Assert.False(Bar(first).transform.parent.gameObject.activeSelf);
		Assert.True(Bar(second).transform.parent.gameObject.activeSelf);
	}

	[Fact]
	public void TheBodyTurnsToTheAimSoAnEnemyBehindIsHit()
	{
		LevelScene level = Level();
		// At z −14, on the opposite side from the enemies the other tests place at z 12.
		GameObject enemy = level.AddEnemy("Enemy", new Vector3(1, 0, -14));
		level.Start();
		level.AimAtEnemy();
		Fire(0.3f);
		Assert.True(Bar(enemy).fillAmount < 1);
	}

	[Fact]
	public void OnAPhoneATouchIsNotAShotButTheFireButtonIs()
	{
		LevelScene level = Level();
		PlatformController platform = level.Managers.AddComponent<PlatformController>();
		platform.Mobile = true;
		platform.MobileControles = new Transform[0];
		level.Start();
		// With Mobile set, the same Fire that spends bullets on desktop spends none.
		Fire(0.3f);
		Assert.Equal("50/150", level.AmmoText.text);
		// A static flag the test sets in place of holding the on-screen fire button; 0.3 s of it
		// spends two bullets, as on desktop.
		FireButton.Fire = true;
		Engine.Run(0.3f);
		Assert.Equal("48/150", level.AmmoText.text);
	}

	[Fact]
	public void AHeadShotEmptiesTheBarAtOnce()
	{
		LevelScene level = Level();
		GameObject enemy = level.AddEnemy("Enemy", new Vector3(0, 0, 12));
		level.Start();
		level.AimAtEnemy();
		Transform cam = level.Camera.transform;
		// The first SphereCollider under the enemy is taken as its head.
		GameObject head = enemy.GetComponentsInChildren<SphereCollider>()[0].gameObject;
		// Puts the head 8 units straight ahead of the camera and steps once, so the move is in
		// place before firing.
		head.transform.position = cam.position + cam.forward * 8;
		Engine.Step();

		// 0.1 s of firing is enough: the bar goes from 1 straight to 0, and the enemy loses its
		// tag as on any kill.
		Fire(0.1f);
		Assert.Equal(0, Bar(enemy).fillAmount);
		Assert.Equal("Untagged", enemy.tag);
	}

	[Fact]
	public void AnEmptyMagazineReloadsFromCarriedAmmoWithTheReloadSoundOnce()
	{
		LevelScene level = Level();
		// Leaves two rounds in the weapon at index 3, the weapon whose counts the ammo text shows
		// here.
		level.Weapons.Weapons[3].weaponStats.curBullets = 2;
		level.Start();
		Engine.Step();

		// Firing 0.4 s spends both rounds and starts a reload: 50 taken from 150 carried leaves
		// 50/100, with the Reload state playing.
		Fire(0.4f);
		Assert.Equal("50/100", level.AmmoText.text);
		Assert.True(level.Player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Reload"));
		// The count stays put through the next 1.2 s of firing, so no shot leaves during the
		// reload.
		Fire(1.2f);
		Assert.Equal("50/100", level.AmmoText.text);
		// After that, firing spends again: 50 to 49.
		Fire(0.3f);
		Assert.Equal("49/100", level.AmmoText.text);
		// The reload clip was played at a point exactly once.
		Assert.Single(AudioSource.PlayedAtPoint, clip => clip == level.ReloadClip);
	}

	[Fact]
	public void AutoTargetLocksOntoAVisibleEnemyAndTheShotsFollowTheLock()
	{
		LevelScene level = Level();
		PlayerPrefs.SetInt("AutoTarget", 1);
		GameObject enemy = level.AddEnemy("Enemy", new Vector3(0, 0, 12));
		level.Start();
		level.AimAtEnemy();
		// The auto-target setting is stored before the level starts, and one step after aiming
		// gives the lock a frame to take.
		Engine.Step();
		Assert.True(LookTarget.TargetLockedRef);
		Assert.Same(enemy, LookTarget.Target);
		Assert.False(level.Crosshair.enabled);
		Assert.True(level.LockCursor.activeSelf);
		Assert.Same(enemy.transform, level.LockCursor.transform.parent);

		// A swing that turned the aim away in the first test still hits under the lock: one hit
		// takes the bar from 1 to 0.6.
		Input.SetAxis("Mouse X", 20);
		Engine.Step();
		Input.SetAxis("Mouse X", 0);
		Fire(0.1f);
		Assert.Equal(0.6f, Bar(enemy).fillAmount, 3);

		// Setting mouse button 1 to up ends the lock and brings the crosshair back.
		Input.SetMouseButton(1, false);
		Engine.Step();
		Assert.False(LookTarget.TargetLockedRef);
		Assert.True(level.Crosshair.enabled);
		Assert.False(level.LockCursor.activeSelf);
	}

	[Fact]
	public void AKillAlertsComradesInRangeAndTheLastKillCompletesTheLevel()
	{
		LevelScene level = Level();
		level.GameManager.GameState[0].AlertOtherEnemyDistance = 40;
		GameObject first = level.AddEnemy("First", new Vector3(0, 0, 12), 180);
		// At (22, 0, −4) the second enemy is √(22² + 16²) ≈ 27.2 from the first, inside the 40 set
		// above. Turned 90°, it does not see the player by itself, as the asserts after 0.8 s
		// confirm.
		GameObject second = level.AddEnemy("Second", new Vector3(22, 0, -4), 90);
		level.Start();
		Engine.Run(0.8f);
		Assert.True(first.GetComponent<FieldOfView>().EnemySeesThePlayerStatic);
		Assert.False(second.GetComponent<FieldOfView>().EnemySeesThePlayerStatic);

		level.AimAtEnemy();
		Fire(0.4f);
		// Killing the first, which had seen the player, marks the second as seeing it and enables
		// its chase AI.
		Assert.Equal(0, Bar(first).fillAmount);
		Assert.Equal("Untagged", first.tag);
		Assert.Equal(0, first.layer);
		Assert.True(second.GetComponent<FieldOfView>().EnemySeesThePlayerStatic);
		Assert.True(second.GetComponent<MineBotAI>().enabled);
		// Within 0.3 s the corpse loses FieldOfView and AlertOtherEnemy and plays one of three
		// death clips; the remaining-enemy count drops to 1.
		Engine.Run(0.3f);
		Assert.Null(first.GetComponent<FieldOfView>());
		Assert.Null(first.GetComponent<AlertOtherEnemy>());
		Animation clips = first.GetComponentInChildren<Animation>();
		Assert.True(clips.IsPlaying("death_from_back_headshot") || clips.IsPlaying("death_from_front_headshot") || clips.IsPlaying("death_from_the_back"));
		Assert.Equal(1, level.EnemyCount.Counter);

		level.AimAtEnemy();
		Fire(0.4f);
		// The last kill takes the counter to 0, ticks the kill-all objective's first child and
		// shows the objective panel. 2.1 s later the game-complete panel is up and Level1Completed
		// is stored as 1.
		Assert.Equal(0, level.EnemyCount.Counter);
		Assert.True(level.KillAllObjective.transform.GetChild(0).gameObject.activeSelf);
		Assert.True(level.ObjectivePanel.activeSelf);
		Engine.Run(2.1f);
		Assert.True(level.EndPanels.GameComplete.activeInHierarchy);
		Assert.Equal(1, PlayerPrefs.GetInt("Level1Completed"));
	}

	[Fact]
	public void AKillAlertsNobodyWhenTheDeadOneHadNotSeenThePlayer()
	{
		LevelScene level = Level();
		level.GameManager.GameState[0].AlertOtherEnemyDistance = 40;
		// No rotation is given and the enemy is shot at once, without running time first, so it
		// dies before seeing the player. The second enemy, 27.2 away and inside the 40, is
		// therefore not alerted.
		GameObject first = level.AddEnemy("First", new Vector3(0, 0, 12));
		GameObject second = level.AddEnemy("Second", new Vector3(22, 0, -4), 90);
		level.Start();
		level.AimAtEnemy();
		Fire(0.4f);

		Assert.Equal(0, Bar(first).fillAmount);
		Assert.False(second.GetComponent<FieldOfView>().EnemySeesThePlayerStatic);
		// One enemy is still alive, so the objective panel stays hidden.
		Assert.False(level.ObjectivePanel.activeSelf);
	}

	[Fact]
	public void AnEnemyThatSeesThePlayerStopsFacesAndEveryThirdHitHurts()
	{
		LevelScene level = Level();
		// Starts at z 16 facing 180°, with two further points at z 10 and z 20 passed to AddEnemy.
		GameObject enemy = level.AddEnemy("Enemy", new Vector3(0, 0, 16), 180, new Vector3(0, 0, 10), new Vector3(0, 0, 20));
		level.Start();
		Engine.Run(0.6f);
		// Moving along its route, it has passed z 15 within 0.6 s.
		Assert.True(enemy.transform.position.z < 15);
		Engine.Run(0.2f);
		// By 0.8 s it has seen the player: PathFollow is off and its yaw is 180° to a whole
		// degree.
		Assert.False(enemy.GetComponent<PathFollow>().enabled);
		Vector3 stopped = enemy.transform.position;
		Assert.Equal(180, enemy.transform.eulerAngles.y, 0);

		// At 2.5 s the player's health is still full, though the pain HUD already points at this
		// enemy. By 2.8 s one hit has taken 0.05 off (1 to 0.95), while the enemy has not moved
		// and its AudioSource plays.
		Engine.Run(1.7f);
		Assert.Equal(1, level.Health.HealthBar.fillAmount);
		Assert.Same(enemy.transform, PainHud.Instance.targetTransform);
		Engine.Run(0.3f);
		Assert.Equal(0.95f, level.Health.HealthBar.fillAmount, 3);
		Assert.Equal(stopped, enemy.transform.position);
		Assert.True(enemy.GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void AGuardWithoutAChaseAIAndOneWithoutAPatrolSeeAlertAndHoldWhenThePlayerIsFar()
	{
		LevelScene level = Level();
		GameObject guard = level.AddEnemy("Guard", new Vector3(0, 0, 12), 180);
		GameObject post = level.AddEnemy("Post", new Vector3(3, 0, 12), 180);
		// Removes one component from each: the guard loses MineBotAI and the post loses
		// PathFollow, and both must still see the player.
		Object.Destroy(guard.GetComponent<MineBotAI>());
		Object.Destroy(post.GetComponent<PathFollow>());
		level.Start();
		Engine.Run(1.5f);
		Assert.True(guard.GetComponent<FieldOfView>().EnemySeesThePlayerStatic);
		Assert.True(post.GetComponent<FieldOfView>().EnemySeesThePlayerStatic);

		level.AimAtEnemy();
		Fire(0.4f);
		Assert.Equal("Untagged", guard.tag);
		// Moves the player to z −60, far beyond the post. After 1.5 s the post still sees the
		// player and does not head back to its original position.
		level.Player.transform.position = new Vector3(0, 0, -60);
		Engine.Run(1.5f);
		Assert.True(post.GetComponent<FieldOfView>().EnemySeesThePlayerStatic);
		Assert.False(post.GetComponent<FieldOfView>().GoTowardsOriginalPosition);
	}

	[Fact]
	public void AWallHidesThePlayer()
	{
		LevelScene level = Level();
		// The wall at z 6 stands between the enemy at z 12 and the player. After 1.5 s, longer
		// than the 0.8 s other enemies need to spot the player, this one has not seen the player
		// and keeps its route.
		Wall(level, new Vector3(0, 0, 6));
		GameObject enemy = level.AddEnemy("Enemy", new Vector3(0, 0, 12), 180);
		level.Start();
		Engine.Run(1.5f);

		Assert.False(enemy.GetComponent<FieldOfView>().EnemySeesThePlayerStatic);
		Assert.True(enemy.GetComponent<PathFollow>().enabled);
	}

	[Fact]
	public void AnAlertedEnemyChasesWithinItsFollowDistanceAndOtherwiseGoesBackToItsRoute()
	{
		LevelScene level = Level();
		// Off to the side of the start, so the enemy can still see the player at first.
		Wall(level, new Vector3(5, 0, 6));
		GameObject enemy = level.AddEnemy("Enemy", new Vector3(0, 0, 12), 180, new Vector3(0, 0, 12), new Vector3(0, 0, 4));
		level.Start();
		Engine.Run(0.8f);
		Assert.True(enemy.GetComponent<FieldOfView>().EnemySeesThePlayerStatic);

		// At (10, 0, 0) the player is hidden, since the wall at (5, 0, 6) is the midpoint of the
		// line from the enemy at (0, 0, 12). The alerted enemy still chases, and its x passes 1.
		level.Player.transform.position = new Vector3(10, 0, 0);
		Engine.Run(2);
		Assert.True(enemy.GetComponent<MineBotAI>().canMove);
		Assert.True(enemy.transform.position.x > 1);

		// At z −60, out of its follow distance, the enemy gives up within 6 s: the chase AI is
		// off, PathFollow is on, and x is back to 0 to one decimal, on its route along x = 0.
		level.Player.transform.position = new Vector3(0, 0, -60);
		Engine.Run(6);
		Assert.False(enemy.GetComponent<FieldOfView>().EnemySeesThePlayerStatic);
		Assert.False(enemy.GetComponent<MineBotAI>().enabled);
		Assert.True(enemy.GetComponent<PathFollow>().enabled);
		Assert.Equal(0, enemy.transform.position.x, 1);
	}

	[Fact]
	public void ASoldierRunsToAFallenComradeThenGoesBackToItsPath()
	{
		LevelScene level = Level();
		GameObject soldier = level.AddEnemy("Soldier", new Vector3(0, 0, 10));
		soldier.tag = "ArcherMen";
		soldier.transform.GetChild(0).gameObject.AddComponent<Animator>();
		MovementTowardsDiedSoldier run = soldier.AddComponent<MovementTowardsDiedSoldier>();
		run.Speed = 4;
		// The fallen soldier is a plain object 20 units ahead, at z 30.
		soldier.GetComponent<FieldOfView>().WhichEnemyIsDied = Build.Child(level.Level1, "Fallen", new Vector3(0, 0, 30));
		level.Start();
		Engine.Run(3);
		Animator animator = soldier.GetComponentInChildren<Animator>();
		// After 3 s the soldier is running.
		Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Run_OneHanded"));

		Engine.Run(2);
		// After 5 s it has stopped at z 25, 5 units short of the fallen soldier, and is back in
		// the Grounded state.
		Assert.Equal(25, soldier.transform.position.z, 0);
		Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Grounded"));
		Engine.Run(4);
		// 4 s later the run component is disabled and the route is resumed.
		Assert.False(run.enabled);
		Assert.True(soldier.GetComponent<PathFollow>().enabled);

		// Turning PathFollow off by hand and running 1 s more checks that nothing switches it back
		// on once the run is over.
		soldier.GetComponent<PathFollow>().enabled = false;
		Engine.Run(1);
		Assert.False(soldier.GetComponent<PathFollow>().enabled);
	}
}
