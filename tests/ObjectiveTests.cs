/*
 * Plays out stealth takedowns, checkpoint routes, kills of majors and weapon pickups in a built
 * level, and checks enemy counts, objective markers, player state and the end-of-level results.
 * Each test places enemies or checkpoints and calls Start. It then drives input with Press,
 * Input.SetAxis, Fire or button methods, and advances time with Engine.Step and Engine.Run. A
 * takedown is split into timed phases, and the state is checked between them.
 */
using Pathfinding;
using UnityEngine;
using Xunit;

public class ObjectiveTests : SceneTest
{
	[Fact]
	public void AStealthKillFromBehindCountsTheKillAndAlertsNobody()
	{
		LevelScene level = Level();
		// The enemy 4 units ahead is the takedown target. Other stands away from the action and
		// must not be alerted.
		GameObject enemy = level.AddEnemy("Enemy", new Vector3(0, 0, 4));
		GameObject other = level.AddEnemy("Other", new Vector3(-10, 0, 20));
		EnemyBack back = enemy.GetComponentsInChildren<EnemyBack>(true)[0];
		// The gun is kept before start, because the takedown detaches it from the enemy.
		GameObject gun = back.Gun;
		level.Start();
		Engine.Step();
		// Standing in reach behind an enemy shows the stealth-kill button.
		Assert.True(level.Buttons.StealthKillObj.activeSelf);

		// By 1.5 s the player has been moved to the enemy's back point and plays Strangle, with
		// the weapon and crosshair hidden and input taken. By 4.1 s the enemy has lost its alert
		// and AI components, dropped its gun as a free rigidbody and plays being_strangled, but is
		// still counted.
		level.Buttons.StealthKillButton();
		Assert.False(level.Buttons.StealthKillObj.activeSelf);
		Assert.False(level.Crosshair.gameObject.activeSelf);
		Engine.Run(1.5f);
		Assert.True(level.Stealth.InputHandling);
		Assert.Equal(back.transform.position, level.Player.transform.position);
		Assert.True(level.Player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Strangle"));
		Assert.False(level.Weapons.ReturnCurrentWeapon().weaponModel.activeSelf);

		Engine.Run(2.6f);
		Assert.Null(enemy.GetComponent<AlertOtherEnemy>());
		Assert.Null(enemy.GetComponent<MineBotAI>());
		Assert.Null(gun.transform.parent);
		Assert.NotNull(gun.GetComponent<Rigidbody>());
		Assert.True(enemy.GetComponentInChildren<Animation>().IsPlaying("being_strangled"));
		Assert.Equal(2, level.EnemyCount.Counter);

		// By 11.1 s the count has dropped and the field of view is removed, and the player's
		// weapon, crosshair and input are back.
		Engine.Run(7);
		Assert.Equal(1, level.EnemyCount.Counter);
		Assert.Null(enemy.GetComponent<FieldOfView>());
		Assert.True(level.Crosshair.gameObject.activeSelf);
		Assert.False(level.Stealth.InputHandling);
		Assert.True(level.Weapons.ReturnCurrentWeapon().weaponModel.activeSelf);
		Assert.False(other.GetComponent<FieldOfView>().EnemySeesThePlayerStatic);
	}

	[Fact]
	public void BeingSeenAbortsTheStealthKill()
	{
		LevelScene level = Level();
		level.AddEnemy("Enemy", new Vector3(0, 0, 4));
		// The watcher, turned to 225 degrees, sees the attempt and cancels it within 0.8 s, which
		// returns the player to rifle locomotion with the crosshair and weapon back.
		level.AddEnemy("Watcher", new Vector3(6, 0, 10), 225);
		level.Start();
		Engine.Step();
		// Space starts the takedown, just as the button does.
		Press(KeyCode.Space);
		Assert.True(level.Stealth.Stealthkill);

		Engine.Run(0.8f);
		Assert.False(level.Stealth.Stealthkill);
		Assert.False(level.Stealth.CameraRot);
		Assert.True(level.Player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Locomotion Rifle"));
		Assert.True(level.Crosshair.gameObject.activeSelf);
		Assert.True(level.Weapons.ReturnCurrentWeapon().weaponModel.activeSelf);
	}

	[Fact]
	public void AnAbortAfterTheStripHandsBackTheInputLeavesTheNextEnemyAloneAndTheStrippedOneCanBeShot()
	{
		LevelScene level = Level();
		GameObject enemy = level.AddEnemy("Enemy", new Vector3(0, 0, 4));
		GameObject next = level.AddEnemy("Next", new Vector3(12, 0, 4));
		GameObject watcher = level.AddEnemy("Watcher", new Vector3(-15, 0, 10));
		level.Start();
		Engine.Step();
		level.Buttons.StealthKillButton();
		// Steps until the enemy loses AlertOtherEnemy, capped at 500 frames. The watcher is then
		// turned toward the player, and the test waits up to 50 frames for the abort.
		for (int frame = 0; frame < 500 && enemy.GetComponent<AlertOtherEnemy>() != null; frame++) Engine.Step();
		Assert.Null(enemy.GetComponent<MineBotAI>());
		watcher.transform.rotation = Quaternion.Euler(0, 115, 0);
		for (int frame = 0; frame < 50 && level.Stealth.Stealthkill; frame++) Engine.Step();
		// Input is handed back even though the abort came after the enemy was stripped.
		Assert.False(level.Stealth.InputHandling);

		// With the watcher gone, standing near Next for 8 s must not carry out a takedown on it:
		// three enemies are still counted, and Next keeps its tag and its field of view.
		watcher.SetActive(false);
		level.Player.transform.position = new Vector3(12, 0, 2.8f);
		Engine.Run(8);
		Assert.Equal(3, level.EnemyCount.Counter);
		Assert.Equal("Enemy", next.tag);
		Assert.NotNull(next.GetComponent<FieldOfView>());

		// The stripped enemy can still be shot: one second of fire drops the count to 2.
		level.Player.transform.position = new Vector3(0, 0, -4);
		level.AimAtEnemy();
		Fire(1);
		Assert.Equal(2, level.EnemyCount.Counter);
	}

	[Fact]
	public void TheTakedownRayChecksTheSelectedEnemyNotAnotherBackInReach()
	{
		LevelScene level = Level();
		level.AddEnemy("Enemy", new Vector3(0, 0, 4));
		level.AddEnemy("Beside", new Vector3(2.5f, 0, 0), 90);
		// The thin crate lies between the player and Beside. The takedown still starts, because
		// the ray is checked against the selected enemy only.
		Build.Box(Build.Child(level.Level1, "Crate", new Vector3(0.8f, 0, 0)), new Vector3(0, 1, 0), new Vector3(0.2f, 2, 4));
		level.Start();
		Engine.Step();
		Press(KeyCode.Space);
		Assert.True(level.Stealth.Stealthkill);
	}

	[Fact]
	public void ABareHandedTakedownLeavesABodyThatNoComradeReadsAndTheLastShotCompletesTheObjective()
	{
		LevelScene level = Level();
		GameObject enemy = level.AddEnemy("Enemy", new Vector3(0, 0, 4));
		GameObject lookout = level.AddEnemy("Lookout", new Vector3(8, 0, 12), 45);
		level.Start();
		// The takedown is done after pressing H, which the test name calls bare-handed. After 11.2
		// s one enemy remains.
		Press(KeyCode.H);
		level.Buttons.StealthKillButton();
		Engine.Run(11.2f);
		Assert.Equal(1, level.EnemyCount.Counter);

		// The lookout, turned to face the player and the body, sees the player. After a second H
		// press and one second of fire, the kill-all marker is active.
		lookout.transform.rotation = Quaternion.Euler(0, 225, 0);
		Engine.Run(1);
		Assert.True(lookout.GetComponent<FieldOfView>().EnemySeesThePlayerStatic);
		Press(KeyCode.H);
		level.AimAtEnemy();
		Fire(1);
		Assert.True(level.KillAllObjective.transform.GetChild(0).gameObject.activeSelf);
	}

	[Fact]
	public void TheLegacyVictoryCountFallsWithAKillAndLoadsLevelCompleteAfterTheLast()
	{
		LevelScene level = Level();
		level.AddEnemy("Enemy", new Vector3(0, 0, 4));
		level.Start();
		Engine.Step();
		GameObject screen = Build.Root("Victory");
		screen.AddComponent<GUIText>();
		screen.AddComponent<Victory>();
		screen.SetActive(true);
		Engine.Step();
		// Victory counts the single enemy. After the takedown it reads 0, and LevelComplete loads
		// only between 11.2 s and 13.8 s.
		Assert.Equal("Enemies Left: 1", screen.GetComponent<GUIText>().text);

		string loaded = null;
		Engine.LevelLoaded += name => loaded = name;
		level.Buttons.StealthKillButton();
		Engine.Run(11.2f);
		Assert.Equal("Enemies Left: 0", screen.GetComponent<GUIText>().text);
		Assert.Null(loaded);
		Engine.Run(2.6f);
		Assert.Equal("LevelComplete", loaded);
	}

	/// <summary>
	/// An objective counts as done when the first child of its marker is active.
	/// </summary>
	static bool Done(LevelScene level, int checkpoint) =>
		level.CheckpointObjectives[checkpoint].transform.GetChild(0).gameObject.activeSelf;

	[Fact]
	public void CheckpointsCompleteInOrderAndTheLastCompletesTheLevel()
	{
		LevelScene level = Level();
		// Three checkpoints are placed 4 units apart along the walk; only the first is active at
		// start.
		level.AddCheckpoints(new Vector3(0, 0, 4), new Vector3(0, 0, 8), new Vector3(0, 0, 12));
		level.Start();
		Engine.Step();
		Assert.False(level.Checkpoints[1].activeSelf);

		// Holding forward walks through them. At 1.5 s the first checkpoint is hidden, its map
		// icon emptied and its marker done, and the objective panel shows; the panel closes 2 s
		// later as the third checkpoint activates.
		Input.SetAxis("Vertical", 1);
		Engine.Run(1.5f);
		Assert.False(level.Checkpoints[0].activeSelf);
		Assert.True(level.Checkpoints[1].activeSelf);
		Assert.Equal(0, level.Checkpoints[0].GetComponent<PointCollision>().MapIcon.transform.childCount);
		Assert.True(Done(level, 0) && !Done(level, 1));
		Assert.True(level.ObjectivePanel.activeSelf);
		Engine.Run(2);
		Assert.False(level.ObjectivePanel.activeSelf);
		Assert.True(level.Checkpoints[2].activeSelf);

		// The last marker is done by 5.5 s, but the game-complete panel appears only by 7.5 s,
		// which saves Level1Completed and stops time.
		Engine.Run(2);
		Assert.True(Done(level, 2));
		Assert.False(level.EndPanels.GameComplete.activeInHierarchy);
		Engine.Run(2);
		Assert.True(level.EndPanels.GameComplete.activeInHierarchy);
		Assert.Equal(1, PlayerPrefs.GetInt("Level1Completed"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void TheBombCheckpointFreezesThePlayerForThePickup()
	{
		LevelScene level = Level();
		// The bomb checkpoint sits 2 units ahead, and the bomb object starts hidden.
		level.AddCheckpoints(new Vector3(0, 0, 2), new Vector3(0, 0, 20));
		PointCollision first = level.Checkpoints[0].GetComponent<PointCollision>();
		first.Bomb = Build.Child(level.Level1, "Bomb", new Vector3(0, 0, 3), false);
		first.Bomb.transform.rotation = Quaternion.Euler(0, 90, 0);
		level.Start();
		Engine.Step();
		Input.SetAxis("Vertical", 1);
		Engine.Run(0.5f);

		// During the pickup the walk speed is 0, footsteps are off and Pickup plays. The player
		// stays in place for a second while the bomb shows; then speed 2 and footsteps return and
		// forward input moves the player again.
		PlayerMovement movement = level.Player.GetComponent<PlayerMovement>();
		Assert.Equal(0, movement.walkSpeed);
		Assert.False(CharacterAudioManager.Instance.RunSoundFoot);
		Assert.True(level.Player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Pickup"));
		Vector3 frozen = level.Player.transform.position;
		Engine.Run(1);
		Assert.True(first.Bomb.activeSelf);
		Assert.Equal(frozen, level.Player.transform.position);
		Engine.Run(0.5f);
		Assert.Equal(2, movement.walkSpeed);
		Assert.True(CharacterAudioManager.Instance.RunSoundFoot);
		Assert.True(level.Player.transform.position.z > frozen.z);
	}

	[Fact]
	public void TheHostagesCheckpointFreesThemAndLeavesCompletionToTheObjectives()
	{
		LevelScene level = Level();
		level.AddCheckpoints(new Vector3(0, 0, 2));
		PointCollision point = level.Checkpoints[0].GetComponent<PointCollision>();
		// The hostage starts parented to the checkpoint. Freeing it unparents it and plays
		// breathing_idle, and the marker is done, but the level does not complete in the next 3 s.
		point.Hostage = Build.Child(level.Checkpoints[0], "Hostage", new Vector3(1, 0, 0));
		point.Hostage.AddComponent<Animation>();
		level.Start();
		Engine.Step();
		Input.SetAxis("Vertical", 1);
		Engine.Run(1);

		Assert.True(point.Hostage.GetComponent<Animation>().IsPlaying("breathing_idle"));
		Assert.Null(point.Hostage.transform.parent);
		Assert.True(Done(level, 0));
		Engine.Run(3);
		Assert.False(level.EndPanels.GameComplete.activeInHierarchy);
	}

	[Fact]
	public void KillingAMajorCompletesItsObjective()
	{
		LevelScene level = Level();
		// Two route points, each tied to a major through ForKillingMajor_RefofParent and
		// MainObjective.
		PointsCollection route = level.AddCheckpoints(new Vector3(0, 0, 30), new Vector3(0, 0, 40));
		GameObject major = level.AddEnemy("Major", new Vector3(0, 0, 12));
		PointCollision objective = level.Checkpoints[0].GetComponent<PointCollision>();
		objective.ForKillingMajor_RefofParent = route.gameObject;
		major.GetComponent<FieldOfView>().MainObjective = objective.gameObject;
		GameObject lastMajor = level.AddEnemy("LastMajor", new Vector3(4, 0, 12));
		level.Checkpoints[1].GetComponent<PointCollision>().ForKillingMajor_RefofParent = route.gameObject;
		lastMajor.GetComponent<FieldOfView>().MainObjective = level.Checkpoints[1];
		level.Start();
		level.AimAtEnemy();
		// 0.4 s of fire kills the major. Its health bar empties, the route index moves to 1, the
		// next point activates, the marker is done, the checkpoint has no ParticleSystem and the
		// objective panel shows.
		Fire(0.4f);

		Assert.Equal(0, major.GetComponent<EnemyHealth>().HealthBar.fillAmount);
		Assert.Equal(0, objective.MapIcon.transform.childCount);
		Assert.Equal(1, PointsCollection.Index);
		Assert.True(level.Checkpoints[1].activeSelf);
		Assert.True(Done(level, 0));
		Assert.Null(objective.GetComponent<ParticleSystem>());
		Assert.True(level.ObjectivePanel.activeSelf);

		// Killing the last major moves the index to 2 and completes the second marker.
		level.AimAtEnemy();
		Fire(0.4f);
		Assert.Equal(2, PointsCollection.Index);
		Assert.True(Done(level, 1));
	}

	[Fact]
	public void ThePickUpButtonTakesAWeaponInReachOrItsAmmo()
	{
		// The player starts with weapon 0 only.
		LevelScene level = Level(weapon: 0);
		GameObject ump = Build.Child(level.Level1, "UMP", new Vector3(0, 0, 1));
		ump.AddComponent<WeaponItem>().weaponId = "UMP";
		Build.Box(ump, Vector3.zero, new Vector3(0.5f, 0.5f, 0.5f));
		GameObject far = Build.Child(level.Level1, "FarMG", new Vector3(0, 0, 9));
		far.AddComponent<WeaponItem>().weaponId = "MG-42";
		Build.Box(far, Vector3.zero, new Vector3(0.5f, 0.5f, 0.5f));
		level.Start();
		Engine.Step();
		Assert.Single(level.Weapons.AvailableWeapons);

		// The UMP within reach is taken: weapon slot 2 is added, the pickup object is destroyed
		// and the static pickup flag is cleared.
		level.Buttons.PickUpWeaponButton();
		Engine.Step();
		Assert.Contains(level.Weapons.Weapons[2], level.Weapons.AvailableWeapons);
		Assert.False(ump);
		Assert.False(ButtonController.PickUpWeapon);

		// A second press leaves two weapons, and the ammo text reads 50/150.
		level.Buttons.PickUpWeaponButton();
		Engine.Step();
		Assert.Equal(2, level.Weapons.AvailableWeapons.Count);
		Assert.Equal("50/150", level.AmmoText.text);

		// Next to the MG-42, a press raises the text to 50/200 and destroys that pickup.
		level.Player.transform.position = new Vector3(0, 0, 8);
		level.Buttons.PickUpWeaponButton();
		Engine.Step();
		Assert.Equal("50/200", level.AmmoText.text);
		Assert.False(far);
	}
}
