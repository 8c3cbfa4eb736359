/*
 * Drives the menu, loading, settings and legacy UI scripts through scripted scenes on the test
 * engine, and checks saved PlayerPrefs, which panels are active, ad calls and scene loads. Each
 * test seeds PlayerPrefs before it builds a scene, because the scripts read their state when they
 * start. Engine.Step advances one frame and Engine.Run advances simulated seconds, so each timed
 * behaviour is checked just before and just after its threshold. Scene loads are not performed but
 * collected into a list through Engine.LevelLoaded, so tests assert the order and count of loads.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
	/// <summary>
	/// Names of the scenes the engine reports as loaded, in order; the handler hooked in the
	/// constructor adds each one.
	/// </summary>
	readonly List<string> loads = new List<string>();

	public MenuTests()
	{
		// Declares the engine's scene list before any test builds a scene.
		Engine.Scenes = new[] { "Loading", "MainMenu", "Level" };
		// xUnit creates a new instance of the class for each test, so every test starts with an
		// empty loads list.
		Engine.LevelLoaded += name => loads.Add(name);
	}

	/// <summary>
	/// Builds the main menu with a saved panel index and music on, then runs Start and one frame so
	/// the panel choice has taken effect before the caller asserts. Panel 0 opens the loading bar
	/// and panel 4 opens level selection, as the tests below show.
	/// </summary>
	static MainMenuScene Menu(int panel)
	{
		PlayerPrefs.SetInt("PanelNumber", panel);
		PlayerPrefs.SetInt("Music", 1);
		MainMenuScene menu = new MainMenuScene();
		menu.Start();
		Engine.Step();
		return menu;
	}

	[Fact]
	public void LoadMenuLoadsTheMainMenuAfterFourSecondsEvenWhenPaused()
	{
		// With the time scale at zero, scaled timers would never advance, so this load can only
		// happen if its delay runs on unscaled time.
		Time.timeScale = 0;
		new LoadingScene().Start();

		// 3.9 s stays under the four-second delay and 4.1 s passes it, which brackets the
		// threshold.
		Engine.Run(3.9f);
		Assert.Empty(loads);
		Engine.Run(0.2f);
		Assert.Equal(new[] { "MainMenu" }, loads);
	}

	[Fact]
	public void TheLoadingScreenShowsANewHintEveryTwoSeconds()
	{
		// A fixed seed makes the random hint choice repeatable, so the check that the hint has
		// changed gives the same result on every run.
		Random.InitState(3);
		LoadingScene loading = new LoadingScene();
		loading.Start();
		Engine.Step();
		string first = loading.Hint.text;
		Assert.StartsWith("Hint : ", first);
		// 1.9 s and then 2.0 s in total bracket the two-second hint interval.
		Engine.Run(1.9f);
		Assert.Equal(first, loading.Hint.text);
		Engine.Run(0.1f);
		Assert.NotEqual(first, loading.Hint.text);
	}

	[Fact]
	public void TheLoadingBarAsksForOneInterstitialAndOpensTheMainMenuWhenFull()
	{
		MainMenuScene menu = Menu(0);
		Assert.True(menu.Panels.LoadingPanel.activeSelf);
		Engine.Run(1.5f);
		// At 1.5 s the bar reads about 0.76, compared to two decimal places, and no interstitial
		// has been requested yet.
		Assert.Equal(0.76f, menu.LoadingBar.loadingbar.fillAmount, 2);
		Assert.DoesNotContain("ShowInterstitialAd", AdmobAd.Instance().Calls);
		// Between 1.5 s and 1.7 s the interstitial is requested exactly once, while the loading
		// panel is still showing.
		Engine.Run(0.2f);
		Assert.Single(AdmobAd.Instance().Calls, call => call == "ShowInterstitialAd");
		Assert.True(menu.Panels.LoadingPanel.activeSelf);

		// By 2.0 s the main menu has replaced the loading panel, and the ad count is still one, so
		// the request is not repeated.
		Engine.Run(0.3f);
		Assert.False(menu.Panels.LoadingPanel.activeSelf);
		Assert.True(menu.Panels.MainMenuPanel.activeSelf);
		Assert.Single(AdmobAd.Instance().Calls, call => call == "ShowInterstitialAd");
	}

	[Fact]
	public void TheMainMenuOpensTheSavedPanelAndItsButtonsSwitchPanels()
	{
		// With RemoveAds set, the NoAds button is hidden when the menu starts.
		PlayerPrefs.SetInt("RemoveAds", 1);
		MainMenuScene menu = Menu(4);
		CanvasPanelHandler panels = menu.Panels;
		Assert.True(panels.LevelSelection.activeSelf);
		Assert.False(panels.LoadingPanel.activeSelf);
		Assert.False(panels.NoAdsButton.activeSelf);

		// Each panel button plays the ButtonClick clip and swaps which panel is active.
		panels.LevelSelection_Back();
		Assert.True(panels.MainMenuPanel.activeSelf && !panels.LevelSelection.activeSelf);
		Assert.Contains(AudioSource.PlayedAtPoint, clip => clip.name == "ButtonClick");
		panels.PlayButton();
		Assert.True(panels.LevelSelection.activeSelf && !panels.MainMenuPanel.activeSelf);
		panels.Mode();
		Assert.True(panels.WeaponSelection.activeSelf);
		// While ZooEnv is unset, ZooLevel does not open the zoo panel. CityLevel saves mode 1 and
		// returns to level selection.
		panels.ZooLevel();
		Assert.False(panels.ModeLevel_Zoo.activeSelf);
		panels.CityLevel();
		Assert.Equal(1, PlayerPrefs.GetInt("ModeSelected"));
		Assert.True(panels.LevelSelection.activeSelf && !panels.WeaponSelection.activeSelf);

		// Once ZooEnv is set, the zoo is unlocked: mode 2 is saved and the zoo panel replaces
		// weapon selection.
		PlayerPrefs.SetInt("ZooEnv", 1);
		panels.Mode();
		panels.ZooLevel();
		Assert.Equal(2, PlayerPrefs.GetInt("ModeSelected"));
		Assert.True(panels.ModeLevel_Zoo.activeSelf && !panels.WeaponSelection.activeSelf);

		// Mode_Back must also hide the level loading panels, so one is switched on first to prove
		// that it does.
		menu.Levels.LoadingPanels[0].SetActive(true);
		panels.Mode_Back();
		Assert.True(panels.LevelSelection.activeSelf && !panels.MainMenuPanel.activeSelf);
		Assert.False(menu.Levels.LoadingPanels[0].activeSelf);

		// FreeModeLevel_Back loads the Selection scene, which shows up one frame later.
		panels.FreeModeLevel_Back();
		Engine.Step();
		Assert.Equal(new[] { "Selection" }, loads);
	}

	[Fact]
	public void TheStageCarouselOpensOnTheNewestStageAndPaintsTheIncomingCard()
	{
		// With two levels completed, stage 2 is the newest, so the carousel starts there (Counter
		// 2). FirstButton shows its sprite with child 1 hidden.
		PlayerPrefs.SetInt("Level1Completed", 1);
		PlayerPrefs.SetInt("Level2Completed", 1);
		MainMenuScene menu = Menu(4);
		StagesSelectionWithAnimation stages = menu.Stages;
		Assert.Equal(2, StagesSelectionWithAnimation.Counter);
		Assert.Same(menu.StageSprites[2], stages.FirstButton.GetComponent<Image>().sprite);
		Assert.False(stages.FirstButton.transform.GetChild(1).gameObject.activeSelf);

		// Next moves to stage 3 and paints SecondButton as the incoming card: its stage sprite,
		// its number sprite, child 1 visible and the LeftToCenter slide. The Next button is faded
		// to alpha 0 during the slide and returns to 1 after a second.
		stages.NextButtonFunc();
		Assert.Equal(3, StagesSelectionWithAnimation.Counter);
		Assert.Same(menu.StageSprites[3], stages.SecondButton.GetComponent<Image>().sprite);
		Assert.Same(menu.StageNumbers[3], stages.SecondButton.transform.GetChild(0).GetComponent<Image>().sprite);
		Assert.True(stages.SecondButton.transform.GetChild(1).gameObject.activeSelf);
		Assert.True(stages.SecondButton.GetComponent<Animation>().IsPlaying("LeftToCenter"));
		Assert.Equal(0, stages.NextButton.GetComponent<Image>().color.a);
		Engine.Run(1);
		Assert.Equal(1, stages.NextButton.GetComponent<Image>().color.a);

		// Previous goes back to stage 2, repaints FirstButton with child 1 hidden again, and
		// slides it in from RightToCenter.
		stages.PreviousButtonFunc();
		Assert.Same(menu.StageSprites[2], stages.FirstButton.GetComponent<Image>().sprite);
		Assert.False(stages.FirstButton.transform.GetChild(1).gameObject.activeSelf);
		Assert.True(stages.FirstButton.GetComponent<Animation>().IsPlaying("RightToCenter"));
	}

	[Fact]
	public void TheCarouselClampsAtBothEnds()
	{
		// With no completed levels, the carousel starts at stage 0 and the Previous button is
		// hidden.
		MainMenuScene menu = Menu(4);
		StagesSelectionWithAnimation stages = menu.Stages;
		Assert.False(stages.PreviousButton.activeSelf);
		// Pressing Previous at 0 keeps the counter at 0.
		stages.PreviousButtonFunc();
		Assert.Equal(0, StagesSelectionWithAnimation.Counter);
		Assert.False(stages.PreviousButton.activeSelf);

		// Twelve presses from 0 stop at 9, so 9 is the last stage. At that end Next hides and
		// Previous shows.
		for (int i = 0; i < 12; i++) stages.NextButtonFunc();
		Assert.Equal(9, StagesSelectionWithAnimation.Counter);
		Assert.False(stages.NextButton.activeSelf);
		Assert.True(stages.PreviousButton.activeSelf);
	}

	[Fact]
	public void AnUnlockedStageOpensTheWeaponChoiceAndALockedOneDoesNothing()
	{
		// With CityLevel_Completed at 3 and two completed levels, city buttons 1 and 2 show their
		// level sprites and button 3 shows the lock. The saved CityLevel_Selected of 4 is reset to
		// 0 when the menu starts.
		PlayerPrefs.SetInt("CityLevel_Completed", 3);
		PlayerPrefs.SetInt("CityLevel_Selected", 4);
		PlayerPrefs.SetInt("Level1Completed", 1);
		PlayerPrefs.SetInt("Level2Completed", 1);
		MainMenuScene menu = Menu(4);
		Assert.Same(menu.LevelSprites[1], menu.Levels.CityLevels[1].GetComponent<Image>().sprite);
		Assert.Same(menu.LevelSprites[2], menu.Levels.CityLevels[2].GetComponent<Image>().sprite);
		Assert.Same(menu.Lock, menu.Levels.CityLevels[3].GetComponent<Image>().sprite);
		Assert.Equal(0, PlayerPrefs.GetInt("CityLevel_Selected"));

		// One stage past the newest, CityLevel_1 saves nothing and the weapon panel stays hidden.
		menu.Stages.NextButtonFunc();
		menu.Levels.CityLevel_1();
		Assert.Equal(0, PlayerPrefs.GetInt("LevelSelected"));
		Assert.False(menu.Panels.WeaponSelection.activeSelf);

		// Back on stage 2, CityLevel_1 saves LevelSelected 3 and LevelName "Level", opens weapon
		// selection and shows the first loading panel.
		menu.Stages.PreviousButtonFunc();
		menu.Levels.CityLevel_1();
		Assert.Equal(3, PlayerPrefs.GetInt("LevelSelected"));
		Assert.Equal("Level", PlayerPrefs.GetString("LevelName"));
		Assert.True(menu.Panels.WeaponSelection.activeSelf && !menu.Panels.LevelSelection.activeSelf);
		Assert.True(menu.Levels.LoadingPanels[0].activeSelf);
	}

	[Fact]
	public void TheWeaponChoiceShowsUnlockedWeaponsAndSavesOnlyThose()
	{
		// Two completed levels decide which weapon slots are unlocked in this test.
		PlayerPrefs.SetInt("Level2Completed", 1);
		MainMenuScene menu = Menu(4);
		menu.Panels.Mode();
		// After a second the display has settled on slot 1. The stat bars read that weapon's
		// values, and the preview's left-hand IK goal sits on the weapon's first child.
		Engine.Run(1);
		Assert.Equal(1, Button_Which_Show_Weapon_OneByOne.CounterForWeapon);
		Assert.True(menu.PreviewWeapons[1].activeSelf && !menu.PreviewWeapons[0].activeSelf);
		Assert.Equal(new[] { 0.6f, 0.7f, 0.6f }, new[] { menu.WeaponInfo.Bar1.fillAmount, menu.WeaponInfo.Bar2.fillAmount, menu.WeaponInfo.Bar3.fillAmount });
		Transform grip = menu.PreviewWeapons[1].transform.GetChild(0);
		Assert.Equal(grip.position, menu.WeaponPreview.GetComponent<Animator>().GetIKPosition(AvatarIKGoal.LeftHand));

		// The next slot is still locked at this progress. Its label names level 5, the bar shows
		// its own value, and selecting it leaves WeaponSelectedIndex at 0 with the panel still
		// open.
		menu.WeaponChoice.NextButton();
		GameObject lockText = menu.WeaponChoice.LockText;
		Assert.True(lockText.activeSelf);
		Assert.Equal("UNLOCK AT LEVEL 5", lockText.GetComponent<Text>().text);
		Engine.Run(1);
		Assert.Equal(0.5f, menu.WeaponInfo.Bar1.fillAmount);
		menu.WeaponChoice.SelectButton();
		Assert.Equal(0, PlayerPrefs.GetInt("WeaponSelectedIndex"));
		Assert.True(menu.Panels.WeaponSelection.activeSelf);

		// On an unlocked slot, the saved index is the counter plus one (slot 1 saves 2), and the
		// difficulty panel opens. No scene loads yet, because no difficulty has been chosen.
		menu.WeaponChoice.PreviousButton();
		Assert.False(lockText.activeSelf);
		menu.WeaponChoice.SelectButton();
		Assert.Equal(2, PlayerPrefs.GetInt("WeaponSelectedIndex"));
		Assert.True(menu.Panels.DifficultyLevel.activeSelf && !menu.Panels.WeaponSelection.activeSelf);
		Engine.Step();
		Assert.Empty(loads);
	}

	[Fact]
	public void TheWeaponChoiceWrapsAndLoadsTheLevelOnceTheDifficultyIsKnown()
	{
		// With FirstTime set, a difficulty has already been chosen, so selecting a weapon loads
		// Level directly.
		PlayerPrefs.SetInt("FirstTime", 1);
		MainMenuScene menu = Menu(4);
		menu.Panels.Mode();
		// The counter wraps: Previous from 0 gives 4 and Next from 4 gives 0, so there are five
		// slots.
		menu.WeaponChoice.PreviousButton();
		Assert.Equal(4, Button_Which_Show_Weapon_OneByOne.CounterForWeapon);
		menu.WeaponChoice.NextButton();
		Assert.Equal(0, Button_Which_Show_Weapon_OneByOne.CounterForWeapon);

		// Slot 0 saves index 1 (counter plus one), and Level loads on the next frame.
		menu.WeaponChoice.SelectButton();
		Engine.Step();
		Assert.Equal(1, PlayerPrefs.GetInt("WeaponSelectedIndex"));
		Assert.Equal(new[] { "Level" }, loads);
	}

	[Fact]
	public void WeaponFiveIsLabelledAndSelectableByTheSameLevels()
	{
		// Level 7 is not enough for slot 4, whose label names level 9, so selecting it saves
		// nothing.
		PlayerPrefs.SetInt("Level7Completed", 1);
		MainMenuScene menu = Menu(4);
		menu.Panels.Mode();
		for (int i = 0; i < 4; i++) menu.WeaponChoice.NextButton();
		Assert.True(menu.WeaponChoice.LockText.activeSelf);
		Assert.Equal("UNLOCK AT LEVEL 9", menu.WeaponChoice.LockText.GetComponent<Text>().text);
		menu.WeaponChoice.SelectButton();
		Assert.Equal(0, PlayerPrefs.GetInt("WeaponSelectedIndex"));

		// One Next wraps slot 4 to 0, and four more return to 4. Once level 9 is completed,
		// selecting that slot saves 5.
		PlayerPrefs.SetInt("Level9Completed", 1);
		menu.WeaponChoice.NextButton();
		for (int i = 0; i < 4; i++) menu.WeaponChoice.NextButton();
		Assert.False(menu.WeaponChoice.LockText.activeSelf);
		menu.WeaponChoice.SelectButton();
		Assert.Equal(5, PlayerPrefs.GetInt("WeaponSelectedIndex"));
	}

	[Fact]
	public void DifficultyButtonsSaveTheLevelAndLoadTheChosenStage()
	{
		// LevelName decides which scene the difficulty buttons load.
		PlayerPrefs.SetString("LevelName", "Level");
		MainMenuScene menu = Menu(4);
		// Medium saves 1, sets FirstTime, shows the difficulty loading panel and loads Level on
		// the next frame.
		menu.Buttons.Medium();
		Assert.Equal(1, PlayerPrefs.GetInt("DifficultyLevel"));
		Assert.Equal(1, PlayerPrefs.GetInt("FirstTime"));
		Assert.True(menu.Panels.DifficultyLevelLoading.activeSelf);
		Engine.Step();
		Assert.Equal(new[] { "Level" }, loads);

		// On a fresh menu, Hard_Setting saves 2 and Easy_Setting then saves 0. Loads still holds
		// only the earlier entry, so neither setting button loads a scene.
		menu = Menu(4);
		menu.Buttons.Hard_Setting();
		Assert.Equal(2, PlayerPrefs.GetInt("DifficultyLevel"));
		menu.Buttons.Easy_Setting();
		Engine.Step();
		Assert.Equal(0, PlayerPrefs.GetInt("DifficultyLevel"));
		Assert.Single(loads);
	}

	[Fact]
	public void SelectDifficultyTakesTheFirstFlagSetAndNoneLeavesTheSavedLevel()
	{
		// With no flag set, SelectDifficulty leaves the saved 1 unchanged.
		PlayerPrefs.SetInt("DifficultyLevel", 1);
		Build.Root("None").AddComponent<SelectDifficulty>().gameObject.SetActive(true);
		Engine.Step();
		Assert.Equal(1, PlayerPrefs.GetInt("DifficultyLevel"));

		SelectDifficulty choice = Build.Root("Choice").AddComponent<SelectDifficulty>();
		// With both Easy and Hard set, 0 is saved, so the flags are checked in order and the first
		// one set wins.
		choice.Easy = choice.Hard = true;
		choice.gameObject.SetActive(true);
		Engine.Step();
		Assert.Equal(0, PlayerPrefs.GetInt("DifficultyLevel"));
	}

	/// <summary>
	/// Reads whether the object's Toggle component is on.
	/// </summary>
	static bool On(GameObject toggle) => toggle.GetComponent<Toggle>().isOn;

	[Fact]
	public void SettingsRestoreTheSavedChoicesAndSwitchThem()
	{
		// With Sound and Music at 2, the menu starts muted: the listener is disabled, both toggles
		// are off and JeepSound is hidden. TwoShoot at 2 turns its toggle on and shows the fire
		// button. AutoTarget 1 is on, and the saved floats fill the sliders.
		PlayerPrefs.SetInt("Sound", 2);
		PlayerPrefs.SetInt("Music", 2);
		PlayerPrefs.SetInt("AutoTarget", 1);
		PlayerPrefs.SetInt("TwoShoot", 2);
		PlayerPrefs.SetFloat("Aim", 0.7f);
		PlayerPrefs.SetFloat("Cam", 0.3f);
		GameObject root = Build.Root("Settings");
		// The fire button starts inactive, so seeing it active proves the TwoShoot setting acted.
		GameObject fire = Build.Child(root, "FireButton", Vector3.zero, false);
		SettingScript settings = Build.Settings(root, fire);
		settings.AudioListenerGameObject = Build.Child<AudioListener>(root, "Listener").gameObject;
		settings.JeepSound = Build.Child(root, "JeepSound");
		root.SetActive(true);
		SensitivityScript sensitivity = settings.GetComponent<SensitivityScript>();

		Assert.False(settings.AudioListenerGameObject.GetComponent<AudioListener>().enabled);
		Assert.False(On(settings.SoundButton) || On(settings.MusicButton));
		Assert.False(settings.JeepSound.activeSelf);
		Assert.True(On(settings.AutoTargetButton));
		Assert.True(On(settings.TwoShoot));
		Assert.True(fire.activeSelf);
		Assert.Equal(0.7f, sensitivity.AimObj.GetComponent<Slider>().value);
		Assert.Equal(0.3f, sensitivity.CamObj.GetComponent<Slider>().value);

		// Each switch inverts the restored state and saves it. Sound and Music go to 1 and enable
		// the listener and the jeep sound, TwoShoot goes to 1 and hides the fire button, and
		// AutoTarget flips to 1 and then back to 0.
		settings.Sound();
		Assert.True(settings.AudioListenerGameObject.GetComponent<AudioListener>().enabled);
		Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
		settings.Music();
		Assert.True(settings.JeepSound.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("Music"));
		settings.TwoShootFunc();
		Assert.False(fire.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("TwoShoot"));
		settings.AutoTarget();
		Assert.Equal(1, PlayerPrefs.GetInt("AutoTarget"));
		settings.AutoTarget();
		Assert.Equal(0, PlayerPrefs.GetInt("AutoTarget"));
		// Cam_Sensitivity copies the slider's value into the Cam pref.
		sensitivity.CamObj.GetComponent<Slider>().value = 0.9f;
		sensitivity.Cam_Sensitivity();
		Assert.Equal(0.9f, PlayerPrefs.GetFloat("Cam"));
	}

	[Fact]
	public void AFirstRunSavesDefaultsAndTheAutoTargetGuardLapsesAfterItsDelay()
	{
		// With nothing saved, enabling the root writes the defaults Sound 1, Music 1, Aim 1 and
		// Cam 0.5. TwoShoot starts off, with the fire button hidden.
		GameObject root = Build.Root("Settings");
		GameObject fire = Build.Child(root, "FireButton");
		SettingScript settings = Build.Settings(root, fire);
		root.SetActive(true);
		Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
		Assert.Equal(1, PlayerPrefs.GetInt("Music"));
		Assert.True(On(settings.MusicButton));
		Assert.False(On(settings.TwoShoot));
		Assert.False(fire.activeSelf);
		Assert.Equal(1f, PlayerPrefs.GetFloat("Aim"));
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("Cam"));

		// AutoTarget presses are ignored for a short time after start. Once 1.6 s have passed, a
		// press saves 1.
		Engine.Run(1.6f);
		settings.AutoTarget();
		Assert.Equal(1, PlayerPrefs.GetInt("AutoTarget"));
	}

	[Fact]
	public void TheSettingButtonsSlideShowAndPause()
	{
		LevelScene level = Level();
		level.Start();
		Engine.Step();
		ButtonController buttons = level.Buttons;
		Image slider = buttons.SettingSliderButton.GetComponent<Image>();
		// SettingSlider alternates between the SettingOn and SettingOf animations. The slider
		// button's sprite turns to ClickTexture only a second after opening, and back to
		// DefaultTexture a second after closing.
		buttons.SettingSlider();
		Assert.True(buttons.SettingPanel.GetComponent<Animation>().IsPlaying("SettingOn"));
		Assert.Null(slider.sprite);
		Engine.Run(1);
		Assert.Same(buttons.ClickTexture, slider.sprite);
		Assert.Equal(1, slider.color.a);
		buttons.SettingSlider();
		Assert.True(buttons.SettingPanel.GetComponent<Animation>().IsPlaying("SettingOf"));
		Engine.Run(1);
		Assert.Same(buttons.DefaultTexture, slider.sprite);

		// The pause menu's setting button sets the static flag, but time stops only after about
		// two seconds: at 1.9 s it is still running and at 2.1 s it is paused.
		level.PauseMenu.SettingButton();
		Assert.True(CanvasHandler.Setting_bool);
		Engine.Run(1.9f);
		Assert.Equal(1, Time.timeScale);
		Engine.Run(0.2f);
		Assert.Equal(0, Time.timeScale);

		// In the main menu the setting panel opens, and the select button closes it.
		MainMenuScene menu = Menu(1);
		menu.Buttons.SettingButton_MainMenu();
		Assert.True(menu.Buttons.SettingPanel.activeSelf);
		menu.Buttons.SettingButton_MainMenu_Select();
		Assert.False(menu.Buttons.SettingPanel.activeSelf);
	}

	[Fact]
	public void PauseResumeGameOverAndTheAdRewardInALevel()
	{
		LevelScene level = Level();
		level.Start();
		Engine.Step();
		ButtonScript pause = level.PauseMenu;
		// Pause stops time, shows the pause panel, hides the minimap and requests an AdMob
		// interstitial but no Unity Ads Show. Resume restores the time scale and both panels.
		pause.Pause();
		Assert.Equal(0, Time.timeScale);
		Assert.True(pause.PausePanel[0].activeSelf);
		Assert.False(pause.MiniMapObj[0].activeSelf);
		Assert.Contains("ShowInterstitialAd", AdmobAd.Instance().Calls);
		Assert.DoesNotContain("Show", UnityEngine.Advertisements.Advertisement.Calls);
		pause.Resume();
		Assert.Equal(1, Time.timeScale);
		Assert.False(pause.PausePanel[0].activeSelf);
		Assert.True(pause.MiniMapObj[0].activeSelf);

		// After WatchAdd, the ammo text reads 50/200 and the button is hidden.
		pause.WatchAdd();
		Assert.Equal("50/200", level.AmmoText.text);
		Assert.False(pause.WatchAddButton.activeSelf);

		// The game-over panel appears about two seconds after GameOverFunc is called.
		pause.GameOverFunc();
		Engine.Run(1.9f);
		Assert.False(pause.GameOverPanel.activeSelf);
		Engine.Run(0.2f);
		Assert.True(pause.GameOverPanel.activeSelf);
	}

	/// <summary>A menu with ButtonScript alone, built again whenever a button loads a scene.</summary>
	ButtonScript NavigationMenu()
	{
		GameObject root = Build.Root("Menu");
		Build.Sounds(root);
		ButtonScript buttons = root.AddComponent<ButtonScript>();
		buttons.QuitPanel = Build.Child(root, "QuitPanel", Vector3.zero, false);
		buttons.RateUsPanel = Build.Child(root, "RateUsPanel", Vector3.zero, false);
		buttons.LoadingPanel = Build.Child(root, "LoadingPanel", Vector3.zero, false);
		root.AddComponent<StartAppBackPlugin>();
		root.SetActive(true);
		return buttons;
	}

	[Fact]
	public void NavigationButtonsLoadTheirScenesAndAnswerThePanels()
	{
		ButtonScript buttons = NavigationMenu();
		// Each load builds a fresh menu, so the next button press goes to a ButtonScript that
		// exists in the new scene.
		Engine.LevelLoaded += name => buttons = NavigationMenu();
		Application.LoadLevel("Level");
		Engine.Step();
		Time.timeScale = 0;
		// Retry is called with the game paused, and it shows the loading panel while the scene
		// reloads.
		buttons.Retry();
		Assert.True(buttons.LoadingPanel.activeSelf);
		Engine.Step();
		buttons.MainMenu();
		Engine.Step();
		buttons.LevelSelection();
		Engine.Step();
		buttons.NextButton();
		Engine.Step();
		Input.SetKey(KeyCode.Escape, true);
		Engine.Step();
		// The expected order is: the initial Level, Retry reloading Level, MainMenu going through
		// Loading, LevelSelection, NextButton loading MainMenu, and a held Escape loading Loading.
		// PanelNumber ends at 4, the time scale is back to 1, and quit has not been requested yet.
		Assert.Equal(new[] { "Level", "Level", "Loading", "LevelSelection", "MainMenu", "Loading" }, loads);
		Assert.Equal(4, PlayerPrefs.GetInt("PanelNumber"));
		Assert.Equal(1, Time.timeScale);
		Assert.False(Application.quitRequested);

		// Quit is requested only on the frame after Escape is released.
		Input.SetKey(KeyCode.Escape, false);
		Engine.Step();
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void QuitRateAndTerrainButtons()
	{
		ButtonScript buttons = NavigationMenu();
		Engine.Step();
		// Quit opens a confirmation panel; No closes it and Yes requests the application quit.
		buttons.Quit();
		Assert.True(buttons.QuitPanel.activeSelf);
		buttons.Quit_No();
		Assert.False(buttons.QuitPanel.activeSelf);
		buttons.Quit_Yes();
		Assert.True(Application.quitRequested);

		buttons.RateUsMenu();
		Assert.True(buttons.RateUsPanel.activeSelf);
		buttons.No_RateUs();
		Assert.False(buttons.RateUsPanel.activeSelf);
		buttons.RateUsMenu();
		// RateUsButton saves UserRateIt, opens one URL and closes the panel.
		buttons.RateUsButton();
		Assert.Equal(1, PlayerPrefs.GetInt("UserRateIt"));
		Assert.Single(Application.openedURLs);
		Assert.False(buttons.RateUsPanel.activeSelf);

		// Snow and Hill exclude each other: each sets its own pref to 1 and the other's to 0.
		buttons.SnowButton();
		Assert.True(PlayerPrefs.GetInt("Snow") == 1 && PlayerPrefs.GetInt("Hill") == 0);
		buttons.HillButton();
		Assert.True(PlayerPrefs.GetInt("Snow") == 0 && PlayerPrefs.GetInt("Hill") == 1);
	}

	[Fact]
	public void TheLegacyStageMenuShowsUnlockedStagesAndATapLoadsOne()
	{
		// With WhichLevel at 2, stage 2 shows its own texture and stage 3 shows the lock texture.
		PlayerPrefs.SetInt("WhichLevel", 2);
		GameObject root = Build.Root("Stages");
		StagesEnables stages = root.AddComponent<StagesEnables>();
		stages.LookTexture = new Texture { name = "Locked" };
		stages.StageTexture = new Texture[6];
		stages.StagesObjects = new Transform[6];
		for (int i = 0; i < 6; i++)
		{
			stages.StageTexture[i] = new Texture { name = "Stage" + i };
			GUITexture button = Build.Child<GUITexture>(root, "Stage" + i);
			// The buttons sit 100 px apart with 90 px insets, so the mouse x position picks the
			// stage: x 350 falls on stage 3 and x 150 on stage 1.
			button.pixelInset = new Rect(i * 100, 0, 90, 90);
			stages.StagesObjects[i] = button.transform;
		}
		stages.Loading = Build.Child(root, "Loading");
		root.SetActive(true);
		Engine.Step();
		Assert.Same(stages.StageTexture[2], stages.StagesObjects[2].GetComponent<GUITexture>().texture);
		Assert.Same(stages.LookTexture, stages.StagesObjects[3].GetComponent<GUITexture>().texture);
		Assert.False(stages.Loading.activeSelf);

		// A press on locked stage 3 loads nothing.
		Input.mousePosition = new Vector3(350, 40, 0);
		Input.SetMouseButton(0, true);
		Engine.Step();
		Assert.Empty(loads);

		// A press on stage 1 loads Level-2, so the scene number is the index plus one. The loading
		// object shows and the tapped button's alpha drops to 0.4.
		Input.mousePosition = new Vector3(150, 40, 0);
		Engine.Step();
		Assert.Equal(new[] { "Level-2" }, loads);
		Assert.True(stages.Loading.activeSelf);
		Assert.Equal(0.4f, stages.StagesObjects[1].GetComponent<GUITexture>().color.a);
	}

	[Fact]
	public void LegacyLevelButtonsTutorialAndVictory()
	{
		PlayerPrefs.SetInt("Music", 1);
		GameObject root = Build.Root("Legacy");
		Build.Sounds(root);
		DummyLevelSelect levels = root.AddComponent<DummyLevelSelect>();
		GameObject tutorial = Build.Child(root, "Tutorial");
		tutorial.AddComponent<TutorialScript>();
		// Two objects tagged Enemy make Victory count 2.
		for (int i = 0; i < 2; i++) Build.Child(root, "Enemy" + i).tag = "Enemy";
		root.SetActive(true);
		Victory victory = Build.Child<GUIText>(root, "Victory").gameObject.AddComponent<Victory>();
		Engine.Step();
		Assert.Equal("Enemies Left: 2", victory.GetComponent<GUIText>().text);

		// Any mouse press dismisses the tutorial.
		Input.SetMouseButton(0, true);
		Engine.Step();
		Assert.False(tutorial.activeSelf);

		// Once the count is 0, the victory clip plays by 1.1 s, and LevelComplete loads only
		// later, by 2.6 s.
		Victory.HowManyEnemies = 0;
		Engine.Run(1.1f);
		Assert.Contains(AudioSource.PlayedAtPoint, clip => clip.name == "Victory");
		Assert.Empty(loads);
		Engine.Run(1.5f);
		Assert.Equal(new[] { "LevelComplete" }, loads);

		// Level5 saves LevelSelected 5 and loads Level.
		levels.Level5();
		Engine.Step();
		Assert.Equal(5, PlayerPrefs.GetInt("LevelSelected"));
		Assert.Equal("Level", loads[1]);
	}
}
