/*
 * Builds the loading and main menu scenes as inactive roots whose scripts wake only when Start
 * activates them. The main menu's constructor places the weapon preview first, then a canvas
 * carrying ButtonScript and CanvasPanelHandler, with the loading bar, stage carousel, city level
 * buttons, weapon choice and weapon stats under its panels. Which panel is shown at the start is
 * set by each panel's active flag.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>The "Loading" scene: LoadMenu and the hint text.</summary>
public class LoadingScene
{
	/// <summary>
	/// Inactive until Start, so LoadMenu and RandomTextAtLoading wake together.
	/// </summary>
	public readonly GameObject Root = Build.Root("Loading");
	public readonly Text Hint;

	public LoadingScene()
	{
		Root.AddComponent<LoadMenu>();
		Hint = Build.Child<Text>(Root, "HintText");
		Hint.gameObject.AddComponent<RandomTextAtLoading>();
	}

	public void Start() => Root.SetActive(true);
}

/// <summary>
/// The "MainMenu" scene: the panels of CanvasPanelHandler, the loading bar, the stage carousel,
/// the level buttons, the weapon choice with its stats and preview, and the menu buttons.
/// </summary>
public class MainMenuScene
{
	public readonly GameObject Root = Build.Root("MainMenu");
	public readonly CanvasPanelHandler Panels;
	public readonly LoadingBar LoadingBar;
	public readonly StagesSelectionWithAnimation Stages;
	public readonly LevelButtonHandler Levels;
	public readonly Button_Which_Show_Weapon_OneByOne WeaponChoice;
	public readonly WeaponInfo WeaponInfo;
	public readonly WeaponSelectionIK WeaponPreview;
	public readonly ButtonScript Buttons;
	/// <summary>
	/// Build.Sprites numbers from 1, giving Stage1 to Stage10, Number1 to Number10 and Level1 to
	/// Level10.
	/// </summary>
	public readonly Sprite Lock = Build.Sprite("Lock");
	public readonly Sprite[] StageSprites = Build.Sprites("Stage", 10);
	public readonly Sprite[] StageNumbers = Build.Sprites("Number", 10);
	public readonly Sprite[] LevelSprites = Build.Sprites("Level", 10);
	/// <summary>
	/// Five preview weapons here against the level's six.
	/// </summary>
	public readonly GameObject[] PreviewWeapons = new GameObject[5];
	public readonly GameObject[] WeaponsInHand = new GameObject[5];

	public MainMenuScene()
	{
		Build.Sounds(Root);

		// The preview wakes first: the weapon choice hands it the shown weapon's grip at Awake.
		GameObject preview = Build.Child(Root, "WeaponPreview");
		preview.AddComponent<Animator>();
		WeaponPreview = preview.AddComponent<WeaponSelectionIK>();
		GameObject holder = Build.Child(preview, "WeaponHolder");
		Transform[] grips = new Transform[5];
		for (int i = 0; i < 5; i++)
		{
			// Weapon i stands at x = i, 1 up and 2 ahead, so Weapon5 is at (4, 1, 2); each grip is
			// 0.3 ahead of its weapon.
			PreviewWeapons[i] = Build.Child(preview, "Weapon" + (i + 1), new Vector3(i, 1, 2));
			grips[i] = Build.Child(PreviewWeapons[i], "Grip", new Vector3(0, 0, 0.3f)).transform;
			WeaponsInHand[i] = Build.Child(holder, "InHand" + (i + 1));
		}

		GameObject canvas = Build.Child(Root, "Canvas");
		Buttons = canvas.AddComponent<ButtonScript>();
		Buttons.QuitPanel = Build.Child(canvas, "QuitPanel", Vector3.zero, false);
		Buttons.RateUsPanel = Build.Child(canvas, "RateUsPanel", Vector3.zero, false);
		Buttons.SettingPanel = Build.Child(canvas, "SettingPanel", Vector3.zero, false);
		// This scene has no minimap or pause panel, so both get empty arrays rather than null.
		Buttons.MiniMapObj = new GameObject[0];
		Buttons.PausePanel = new GameObject[0];

		Panels = canvas.AddComponent<CanvasPanelHandler>();
		// Loading, main menu, level selection and weapon selection panels start active; the mode
		// and difficulty panels start hidden.
		Panels.LoadingPanel = Build.Child(canvas, "LoadingPanel");
		Panels.MainMenuPanel = Build.Child(canvas, "MainMenuPanel");
		Panels.NoAdsButton = Build.Child(Panels.MainMenuPanel, "NoAdsButton");
		Panels.LevelSelection = Build.Child(canvas, "LevelSelection");
		Panels.WeaponSelection = Build.Child(canvas, "WeaponSelection");
		Panels.FreeAndLevel_WeaponSelection = Build.Child(canvas, "FreeAndLevel_WeaponSelection", Vector3.zero, false);
		Panels.ModeLevel_Zoo = Build.Child(canvas, "ModeLevel_Zoo", Vector3.zero, false);
		Panels.ModeLevel_Mountain = Build.Child(canvas, "ModeLevel_Mountain", Vector3.zero, false);
		Panels.ZooMode = Build.Child(canvas, "ZooMode", Vector3.zero, false);
		Panels.MountainMode = Build.Child(canvas, "MountainMode", Vector3.zero, false);
		Panels.DifficultyLevel = Build.Child(canvas, "DifficultyLevel", Vector3.zero, false);
		Panels.DifficultyLevelLoading = Build.Child(canvas, "DifficultyLevelLoading", Vector3.zero, false);

		GameObject bar = Build.Child(Panels.LoadingPanel, "LoadingBar");
		LoadingBar = bar.AddComponent<LoadingBar>();
		// The fill image the loading bar script drives, at speed 0.5.
		LoadingBar.loadingbar = Build.Image(bar, "Fill");
		LoadingBar.speed = 0.5f;
		bar.AddComponent<DisableLoadingPanel>();

		Stages = Panels.LevelSelection.AddComponent<StagesSelectionWithAnimation>();
		Stages.StagesTextures = StageSprites;
		Stages.StagesNumberTextures = StageNumbers;
		Stages.FirstButton = StageCard("FirstCard");
		Stages.SecondButton = StageCard("SecondCard");
		Stages.PreviousButton = Build.Image(Panels.LevelSelection, "Previous").gameObject;
		Stages.NextButton = Build.Image(Panels.LevelSelection, "Next").gameObject;

		Levels = Panels.LevelSelection.AddComponent<LevelButtonHandler>();
		Levels.LockTexture = Lock;
		Levels.LevelsTexture = LevelSprites;
		// Ten city level buttons: the first shows Level1's sprite, the other nine the lock sprite.
		Levels.CityLevels = new GameObject[10];
		for (int i = 0; i < 10; i++)
			Levels.CityLevels[i] = Build.Image(Panels.LevelSelection, "CityLevel" + (i + 1), i == 0 ? LevelSprites[0] : Lock).gameObject;
		// No zoo or mountain levels in this scene.
		Levels.ZooLevels = new GameObject[0];
		Levels.MountainLevels = new GameObject[0];
		Levels.LoadingPanels = new[] { Build.Child(canvas, "LevelLoading", Vector3.zero, false) };

		WeaponChoice = Panels.WeaponSelection.AddComponent<Button_Which_Show_Weapon_OneByOne>();
		WeaponChoice.Weapon = PreviewWeapons;
		WeaponChoice.WeaponInHand = WeaponsInHand;
		WeaponChoice.WeaponIk = new GameObject[5];
		// WeaponIk takes the grip of each preview weapon, by the same index as Weapon and
		// WeaponInHand.
		for (int i = 0; i < 5; i++) WeaponChoice.WeaponIk[i] = grips[i].gameObject;
		WeaponChoice.Loading = Build.Child(canvas, "WeaponLoading", Vector3.zero, false);
		WeaponChoice.PlayerWeaponHolder = holder;
		WeaponChoice.LockText = Build.Child<Text>(Panels.WeaponSelection, "LockText").gameObject;

		WeaponInfo = Panels.WeaponSelection.AddComponent<WeaponInfo>();
		WeaponInfo.Bar1 = Build.Image(Panels.WeaponSelection, "Damage");
		WeaponInfo.Bar2 = Build.Image(Panels.WeaponSelection, "FireRate");
		WeaponInfo.Bar3 = Build.Image(Panels.WeaponSelection, "Accuracy");
		// All three bars start empty.
		WeaponInfo.Bar1.fillAmount = WeaponInfo.Bar2.fillAmount = WeaponInfo.Bar3.fillAmount = 0;
		WeaponInfo.time = 0.5f;
		// Five ranges, one per preview weapon, each with three values.
		WeaponInfo.Weapon1Range = new[] { 0.4f, 0.6f, 0.5f };
		WeaponInfo.Weapon2Range = new[] { 0.6f, 0.7f, 0.6f };
		WeaponInfo.Weapon3Range = new[] { 0.5f, 0.8f, 0.7f };
		WeaponInfo.Weapon4Range = new[] { 0.3f, 0.9f, 0.4f };
		WeaponInfo.Weapon5Range = new[] { 0.9f, 0.2f, 0.3f };
	}

	/// <summary>A stage card: its picture, child 0 its number, child 1 its lock.</summary>
	GameObject StageCard(string name)
	{
		GameObject card = Build.Image(Panels.LevelSelection, name).gameObject;
		card.AddComponent<Animation>();
		Build.Image(card, "Number");
		Build.Child(card, "Lock");
		return card;
	}

	/// <summary>
	/// Activating the root wakes every script built above.
	/// </summary>
	public void Start() => Root.SetActive(true);
}
