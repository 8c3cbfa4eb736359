using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start. It plays Unity's part: it builds each scene as a script loads it and steps the
/// frames; the user's part is a script of presses: wait for the loading bar, Play, stage 1, select
/// the weapon, Easy, then aim at the enemy and fire until it falls. Lines from the game's own
/// print calls come in between.
/// </summary>
public static class Program
{
	static MainMenuScene menu;
	static LevelScene level;

	public static int Main()
	{
		Engine.Scenes = new[] { "Loading", "MainMenu", "Level" };
		Engine.LevelLoaded += Load;
		Application.LoadLevel(0);
		string hint = "";
		Until("the main menu loads", () =>
		{
			if (hintText != null && hintText.text != hint) Say("Hint shown: " + (hint = hintText.text));
			return menu != null;
		}, 6);

		Until("the loading bar fills", () => menu.Panels.MainMenuPanel.activeInHierarchy, 5);
		Say("Loading bar full; panel shown: " + Shown());
		menu.Panels.PlayButton();
		Engine.Step();
		Say("Play pressed; panel shown: " + Shown() + ", stage card " + menu.Stages.FirstButton.GetComponent<Image>().sprite);
		menu.Levels.CityLevel_1();
		Engine.Run(1);
		Say("Stage 1 chosen: LevelSelected " + PlayerPrefs.GetInt("LevelSelected") + ", panel shown: " + Shown()
			+ ", weapon " + (Button_Which_Show_Weapon_OneByOne.CounterForWeapon + 1) + " bars " + menu.WeaponInfo.Bar1.fillAmount + "/" + menu.WeaponInfo.Bar2.fillAmount + "/" + menu.WeaponInfo.Bar3.fillAmount);
		menu.WeaponChoice.SelectButton();
		Engine.Step();
		Say("Weapon selected: WeaponSelectedIndex " + PlayerPrefs.GetInt("WeaponSelectedIndex") + ", panel shown: " + Shown());
		menu.Buttons.Easy();
		Say("Easy pressed: DifficultyLevel " + PlayerPrefs.GetInt("DifficultyLevel"));
		Until("the level loads", () => level != null, 1);

		Engine.Step();
		GameObject enemy = level.Enemies.transform.GetChild(0).gameObject;
		Image enemyHealth = enemy.GetComponent<EnemyHealth>().HealthBar;
		Say("Level 1: player at " + level.Player.transform.position + " holding " + level.Weapons.ReturnCurrentWeapon().weaponID
			+ ", ammo " + level.AmmoText.text + "; " + enemy.name + " patrols at " + enemy.transform.position + ", skybox " + RenderSettings.skybox);

		level.AimAtEnemy();
		Say("Aiming: the crosshair is red on " + enemy.name + ", its health bar shows " + enemyHealth.fillAmount);

		Input.SetMouseButton(0, true);
		string ammo = level.AmmoText.text;
		Until("the enemy falls", () =>
		{
			if (level.AmmoText.text != ammo) Say("Shot: ammo " + (ammo = level.AmmoText.text) + ", enemy health " + enemyHealth.fillAmount);
			return enemyHealth.fillAmount <= 0;
		}, 5);
		Input.SetMouseButton(0, false);
		Input.SetMouseButton(1, false);
		Say("Killed " + enemy.name + ": tag " + enemy.tag + ", enemies left " + level.EnemyCount.Counter
			+ ", kill-all objective ticked: " + level.KillAllObjective.transform.GetChild(0).gameObject.activeSelf);

		Until("the level completes", () => level.EndPanels.GameComplete.activeInHierarchy, 5);
		Say("Level complete panel shown; Level1Completed saved as " + PlayerPrefs.GetInt("Level1Completed"));
		return 0;
	}

	static Text hintText;

	/// <summary>Builds the scene a script loaded, as Unity would from the scene file.</summary>
	static void Load(string scene)
	{
		Say("Scene " + scene);
		if (scene == "Loading")
		{
			LoadingScene loading = new LoadingScene();
			hintText = loading.Hint;
			loading.Start();
		}
		else if (scene == "MainMenu")
		{
			menu = new MainMenuScene();
			menu.Start();
			Say("Panel shown: " + Shown());
		}
		else if (scene == "Level")
		{
			level = new LevelScene();
			level.AddEnemy("Enemy1", new Vector3(0, 0, 20), 0, new Vector3(0, 0, 20), new Vector3(0, 0, 30));
			level.Start();
		}
	}

	static string Shown()
	{
		CanvasPanelHandler p = menu.Panels;
		foreach (GameObject panel in new[] { p.LoadingPanel, p.MainMenuPanel, p.LevelSelection, p.WeaponSelection, p.DifficultyLevel })
			if (panel.activeSelf) return panel.name;
		return "none";
	}

	/// <summary>Steps frames until the condition holds; a run that does not get there fails.</summary>
	static void Until(string what, Func<bool> done, float seconds)
	{
		for (float t = 0; t < seconds; t += 0.02f)
		{
			if (done()) return;
			Engine.Step();
		}
		if (!done()) throw new Exception("Timed out waiting for " + what);
	}

	static void Say(string line) => Console.WriteLine("> " + line);
}
