using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, as Unity's is: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A new start of the game for each test: no objects, prefs, time or input, and the scripts'
/// statics as a fresh launch has them.
/// </summary>
public abstract class SceneTest
{
	protected SceneTest()
	{
		Engine.Reset();
		foreach (Type type in typeof(GameManager).Assembly.GetTypes())
			foreach (var field in type.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public).Where(f => f.FieldType == type))
				field.SetValue(null, null);
		WeaponInfo.Up = WeaponInfo.Down = false;
		LookTarget.currentName = null;
		LookTarget.MakeItChild = true;
		FireButton.Fire = false;
		PlatformController.MobileRef = false;
		CharacterAudioManager.RunningSound = false;
	}

	/// <summary>The "Level" scene for level 1, as the menus leave the prefs: the weapon chosen
	/// (WeaponSelectedIndex) and the difficulty.</summary>
	protected static LevelScene Level(int weapon = 2, int difficulty = 0)
	{
		PlayerPrefs.SetInt("LevelSelected", 1);
		PlayerPrefs.SetInt("DifficultyLevel", difficulty);
		PlayerPrefs.SetInt("WeaponSelectedIndex", weapon);
		return new LevelScene();
	}

	/// <summary>Presses a key for one frame.</summary>
	protected static void Press(KeyCode key)
	{
		Input.SetKey(key, true);
		Engine.Step();
		Input.SetKey(key, false);
	}

	/// <summary>Holds the fire button for the given seconds.</summary>
	protected static void Fire(float seconds)
	{
		Input.SetMouseButton(0, true);
		Engine.Run(seconds);
		Input.SetMouseButton(0, false);
	}
}
