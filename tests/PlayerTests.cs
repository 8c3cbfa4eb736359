/*
 * Tests the player-facing flow of the "Level" scene: level choice and difficulty, movement and
 * noise, camera turning, weapon switching and death. Each test gets a fresh engine, prefs, input
 * and script statics from the SceneTest constructor, then sets prefs or scene fields, calls Start,
 * advances simulated time with Engine.Step or Engine.Run, and asserts on the resulting objects.
 * Anything that Start reads, such as prefs or player position slots, must be set before Start.
 * Icon reads a weapon icon's active state by name.
 */
using Pathfinding;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : SceneTest
{
	[Fact]
	public void GameManagerSetsUpTheChosenLevelAndItsDifficulty()
	{
		LevelScene level = Level(difficulty: 1);
		// For level 1 the player is expected at slot 3 of this array, so the slot is filled before
		// Start reads it.
		level.GameManager.Player_Positions_AcordToLevel[3] = new Vector3(5, 0, 5);
		GameObject enemy = level.AddEnemy("Enemy", new Vector3(0, 0, 30));
		level.Start();
		Engine.Step();

		Assert.True(level.Level1.activeSelf);
		Assert.False(level.GameManager.Level_2.activeSelf);
		Assert.Null(level.Terrain.transform.parent);
		Assert.True(level.PlayerControls.activeSelf);
		Assert.Equal(new Vector3(5, 0, 5), level.Player.transform.position);
		Assert.Same(level.Skyboxes[0], RenderSettings.skybox);
		// With difficulty 1, an enemy added before Start is expected to end up with a HealthFloat
		// of 0.3.
		Assert.Equal(0.3f, enemy.GetComponent<EnemyHealth>().HealthFloat);
	}

	[Fact]
	public void GameManagerPlacesLaterLevelsAtTheirOwnSlotAndSkybox()
	{
		// The prefs are set directly instead of through Level, so only LevelSelected is saved and
		// the difficulty and weapon prefs stay cleared.
		PlayerPrefs.SetInt("LevelSelected", 6);
		LevelScene level = new LevelScene();
		// A child named "Terrain" of Level_6 is given as Fourth_Terrain, and after Start it is
		// expected to have no parent.
		level.GameManager.Fourth_Terrain = Build.Child(level.GameManager.Level_6, "Terrain");
		level.GameManager.Player_Positions_AcordToLevel[5] = new Vector3(7, 0, 0);
		level.Start();

		Assert.True(level.GameManager.Level_6.activeSelf);
		Assert.False(level.Level1.activeSelf);
		Assert.Null(level.GameManager.Fourth_Terrain.transform.parent);
		Assert.Equal(new Vector3(7, 0, 0), level.Player.transform.position);
		Assert.Same(level.Skyboxes[4], RenderSettings.skybox);
	}

	[Fact]
	public void RunningCoversMoreGroundAndIsHeardWalkingIsNot()
	{
		LevelScene level = Level();
		// The enemy sits 8 units ahead, out of reach for walking noise but not running noise.
		GameObject enemy = level.AddEnemy("Enemy", new Vector3(3, 0, 8));
		level.Start();
		Engine.Step();

		Input.SetAxis("Vertical", 1);
		Engine.Run(1);
		float walked = level.Player.transform.position.z;
		// Walking for one second at full vertical input covers about 2 units, checked to one
		// decimal place.
		Assert.Equal(2, walked, 1);
		Assert.False(CharacterAudioManager.RunningSound);
		Assert.False(enemy.GetComponent<FieldOfView>().EnemySeesThePlayerStatic);

		level.Buttons.WalkOrRunButton();
		Assert.Same(level.Buttons.WalkTexture, level.Buttons.WalkAndRunObj.GetComponent<Image>().sprite);
		Engine.Run(1);
		// After the toggle, the next second adds about 6 units, three times the walking distance.
		Assert.Equal(6, level.Player.transform.position.z - walked, 1);
		Assert.True(CharacterAudioManager.RunningSound);
		Assert.True(enemy.GetComponent<FieldOfView>().EnemySeesThePlayerStatic);
		Assert.True(enemy.GetComponent<MineBotAI>().enabled);
		Assert.Equal(level.Player.transform.position, level.CameraHolder.transform.position);
	}

	[Fact]
	public void TheCameraTurnsWithTheSavedSensitivity()
	{
		LevelScene level = Level();
		level.Start();
		Engine.Step();
		// The prefs were cleared, so this 0.5 is stored during startup.
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("Cam"));

		Input.SetAxis("Mouse X", 2);
		Engine.Run(0.2f);
		// A Mouse X input of 2 held for 0.2 seconds turns the camera holder about 15 degrees.
		Assert.Equal(15, level.CameraHolder.transform.eulerAngles.y, 1);
	}

	[Fact]
	public void WeaponsSwitchByButtonAndSwitchKeyAndMuteTheReloadSound()
	{
		LevelScene level = Level(weapon: 2);
		level.Start();
		Engine.Step();
		Assert.Equal(new[] { "MG-42", "M16" }, level.Weapons.AvailableWeapons.ConvertAll(w => w.weaponID));
		Assert.Equal("MG-42", level.Weapons.ReturnCurrentWeapon().weaponID);
		Assert.Equal("50/150", level.AmmoText.text);
		Assert.True(Icon(level, "MG-42") && !Icon(level, "M16"));
		Assert.True(level.Weapons.Weapons[5].holsterWeapon.activeSelf);

		level.Buttons.NextButton();
		Engine.Step();
		Assert.Equal("M16", level.Weapons.ReturnCurrentWeapon().weaponID);
		Assert.Equal("30/90", level.AmmoText.text);
		Assert.True(Icon(level, "M16") && !Icon(level, "MG-42"));
		Assert.True(level.Player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("DrawWeapon"));
		// The reload sound flag is off just after the switch and is expected back on within 3
		// seconds.
		Assert.False(CharacterAudioManager.Instance.ReloadSound);
		Engine.Run(3);
		Assert.True(CharacterAudioManager.Instance.ReloadSound);

		Input.SetButton("Switch", true);
		Engine.Step();
		Input.SetButton("Switch", false);
		Engine.Step();
		Assert.Equal("MG-42", level.Weapons.ReturnCurrentWeapon().weaponID);
	}

	[Fact]
	public void TheSwitchKeyWaitsForTheButtonsReleaseAndHTogglesMelee()
	{
		LevelScene level = Level(weapon: 2);
		level.Start();
		Engine.Step();

		// Switch is held for one frame, then released in the same frame as a Previous press; only
		// one change, to M16, is expected.
		Input.SetButton("Switch", true);
		Engine.Step();
		Input.SetButton("Switch", false);
		level.Buttons.PreviousButton();
		Engine.Step();
		Assert.Equal("M16", level.Weapons.ReturnCurrentWeapon().weaponID);
		// After 0.2 seconds a second Previous press switches back.
		Engine.Run(0.2f);
		level.Buttons.PreviousButton();
		Engine.Step();
		Assert.Equal("MG-42", level.Weapons.ReturnCurrentWeapon().weaponID);

		Press(KeyCode.H);
		Engine.Step();
		Assert.Equal("Unarmed", level.Weapons.ReturnCurrentWeapon().weaponID);
		Assert.True(StateManager.Instance.meleeWeapon);
		// H was released after the earlier one-frame press, so setting it again is a new press and
		// toggles back to MG-42.
		Input.SetKey(KeyCode.H, true);
		Engine.Step();
		Assert.Equal("MG-42", level.Weapons.ReturnCurrentWeapon().weaponID);
	}

	[Fact]
	public void TheQKeySwitchesAtEachPressAndEachWeaponTakesItsOwnAimOffset()
	{
		LevelScene level = Level(weapon: 3);
		level.Start();
		Engine.Step();
		Press(KeyCode.Q);
		// 0.3 seconds gives the switch to COLT time to finish before its aim offset is checked.
		Engine.Run(0.3f);
		Assert.Equal("COLT", level.Weapons.ReturnCurrentWeapon().weaponID);
		Assert.Equal(-0.2f, FreeCameraLook.instance.OffSetQuat.y);

		Press(KeyCode.Q);
		Engine.Step();
		Assert.Equal("MG-42", level.Weapons.ReturnCurrentWeapon().weaponID);
	}

	[Fact]
	public void DyingStopsThePlayerAndShowsGameOverTwoSecondsLater()
	{
		LevelScene level = Level();
		level.Start();
		Engine.Step();
		// Aiming and firing are held when the player dies, so the test can check that death clears
		// aiming.
		Input.SetMouseButton(1, true);
		Input.SetMouseButton(0, true);
		Engine.Step();
		Assert.True(StateManager.Instance.aiming);
		level.Health.Died();
		Engine.Run(1);

		Assert.False(level.Player.GetComponent<InputHandler>().enabled);
		Assert.False(level.Player.GetComponent<HandleShooting>().enabled);
		Assert.False(level.Weapons.enabled);
		Assert.True(level.Player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Die"));
		Assert.Equal("Untagged", level.Player.tag);
		Assert.Equal(0, level.Player.layer);
		Assert.Equal("50/150", level.AmmoText.text);
		Assert.False(StateManager.Instance.aiming);
		// At one second after death the game over panel is still hidden, and it is expected one
		// second later.
		Assert.False(level.EndPanels.GameOver.activeInHierarchy);
		Engine.Run(1);
		Assert.True(level.EndPanels.GameOver.activeInHierarchy);
		Assert.False(level.HUDButtons.activeSelf);
	}

	/// <summary>
	/// Returns the active state of the first child of WeaponIcons named id, or false if there is no
	/// such child, so a missing icon reads as hidden.
	/// </summary>
	static bool Icon(LevelScene level, string id)
	{
		foreach (Transform icon in level.WeaponIcons.transform)
			if (icon.name == id) return icon.gameObject.activeSelf;
		return false;
	}
}
