/*
 * Handles the game's UI button clicks: it shows and hides panels, loads scenes, stores choices in
 * PlayerPrefs and shows ads. Awake publishes the component as a static Instance so other scripts
 * can call it. Pause and Resume work as a pair: Pause hides the minimap objects, shows the pause
 * panels and sets Time.timeScale to 0, and Resume undoes each step. Because Time.timeScale carries
 * over between scenes, several methods reset it to 1 before loading or reloading one.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class ButtonScript : MonoBehaviour {

	public GameObject[] PausePanel;
	public GameObject LevelCompletePanel;
	public GameObject GameOverPanel;
	public GameObject LoadingPanel;
	public GameObject RateUsPanel;
	public GameObject WatchAddButton;
	public GameObject StorePanel;
	public GameObject QuitPanel;
	public GameObject SettingPanel;
	private bool ControlButtonIsPressed;
	public GameObject[] MiniMapObj;
	public static ButtonScript Instance;
	/// <summary>
	/// Awake runs before any Start, so Instance is set before other scripts read it in their own
	/// Start, and a pause carried over from the previous scene is cleared.
	/// </summary>
	void Awake(){
		Instance = this;		
		Time.timeScale = 1.0f;		
	}


	// Use this for initialization
	void Start () {

		Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
    		AdmobAd.Instance().LoadInterstitialAd();
		Time.timeScale = 1.0f;
		PlayerPrefs.SetInt("remove_adds",0);

	}
	
	// Update is called once per frame
	void Update () {
		
		// On Android the hardware back key arrives as KeyCode.Escape, so back loads the Loading
		// scene from any state, paused or not.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("Loading");
		}

	}

	public void WatchAdd()
	{
		RwardedVideoButton();
	}

	/// <summary>
	/// Shows a Unity ad if one is ready, otherwise shows the AdMob interstitial and requests the
	/// next one. The pickup reward is granted and the button hidden in both cases, whether or not
	/// an ad actually appeared.
	/// </summary>
	public void RwardedVideoButton()
	{
		if(Advertisement.IsReady()) {
			Advertisement.Show();
		}
		else
		{
			AdmobAd.Instance().ShowInterstitialAd();
			AdmobAd.Instance().LoadInterstitialAd(true);
		}

		ItemPickupBehaviour.Instance.WatchAdd_Pickup();
		WatchAddButton.gameObject.SetActive(false);

	}

	public	void No_RateUs()
	{
		RateUsPanel.gameObject.SetActive(false);		
	}

	public void PlayButton()
	{
		SoundEffectsHelper.Instance.ButtonClickSoundEffect();
	}

	public void Quit()
	{
		PlayerPrefs.SetInt("Starta",0);	
		PlayerPrefs.SetInt("StartApp",0);	
		SoundEffectsHelper.Instance.ButtonClickSoundEffect();
		QuitPanel.gameObject.SetActive(true);
	}

	public void Quit_Yes()
	{
		SoundEffectsHelper.Instance.ButtonClickSoundEffect();
		Application.Quit();	
	}

	public void Quit_No()
	{
		SoundEffectsHelper.Instance.ButtonClickSoundEffect();
		QuitPanel.gameObject.SetActive(false);
	}

	public void RateUsMenu()
	{
		SoundEffectsHelper.Instance.ButtonClickSoundEffect();
		RateUsPanel.gameObject.SetActive(true);
	}

	public void MainMenu()
	{
		Time.timeScale = 1;
		BackButtonAccordingToScene.EnableSelectLevel = false;
		
		SoundEffectsHelper.Instance.ButtonClickSoundEffect();
		// Index 0 is the first scene in the build settings.
		Application.LoadLevelAsync(0);
	}

	public void Retry()
	{
		if(LoadingPanel)
		{
			LoadingPanel.gameObject.SetActive(true);
		}
		Time.timeScale = 1;
		
		SoundEffectsHelper.Instance.ButtonClickSoundEffect();
		// Reloads the current scene by name, after the panel is shown and time is restarted.
		Application.LoadLevel(Application.loadedLevelName);
	}

	public void LevelSelection()
	{
		
		SoundEffectsHelper.Instance.ButtonClickSoundEffect();
		Application.LoadLevelAsync("LevelSelection");
	}

	public void No()
	{
		SoundEffectsHelper.Instance.ButtonClickSoundEffect();		
	}

	public void Resume()
	{
		Active_MiniMap();
		Time.timeScale = 1;
		SoundEffectsHelper.Instance.ButtonClickSoundEffect();
		Deactive_PausePanel();
	}

	public void Pause()
	{
		// Uses the same ad fallback as RwardedVideoButton; timeScale is set to 0 only after the
		// panels have been switched.
		if( Advertisement.IsReady() ) {
			Advertisement.Show();
		}else{
			AdmobAd.Instance().ShowInterstitialAd();
			AdmobAd.Instance().LoadInterstitialAd(true);
		}

		Deative_MiniMap();

		SoundEffectsHelper.Instance.ButtonClickSoundEffect();
		Active_PausePanel();
		Time.timeScale = 0;
	}

	public void TrafficOvertakeRider()
	{
		
		Application.OpenURL("https://play.google.com/store/search?q=examplegamemaker&hl=en");
	}

	/// <summary>
	/// Starts a timed sequence: the flag is cleared now, DisableRCCControlButton runs after 1 s,
	/// and PauseForSetting runs after 2 s. Invoke counts scaled time, so these calls wait while
	/// timeScale is 0.
	/// </summary>
	public void SettingButton()
	{
		ControlButtonIsPressed = false;
		Invoke("DisableRCCControlButton",1.0f);
		Invoke("PauseForSetting",2.0f);
		SoundEffectsHelper.Instance.ButtonClickSoundEffect();
		CanvasHandler.Setting_bool = true;		
	}

	public void RateUsButton()
	{
		
		PlayerPrefs.SetInt("UserRateIt",1);
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
		RateUsPanel.gameObject.SetActive(false);
	}

	public void VisitStorePanel()
	{
		
	}

	public void No_VisitStore()
	{
		StorePanel.gameObject.SetActive(false);
	}

	public void Yes_VisitStore()
	{
		
	}

	/// <summary>
	/// Snow and Hill are written as a pair so that exactly one of the two flags is 1.
	/// </summary>
	public void SnowButton()
	{
		PlayerPrefs.SetInt("Snow",1);
		PlayerPrefs.SetInt("Hill",0);

	}

	public void HillButton()
	{
		PlayerPrefs.SetInt("Snow",0);
		PlayerPrefs.SetInt("Hill",1);
	}

	public void ModeBackButton()
	{
		
	}


	/// <summary>
	/// Freezes time only if ControlButtonIsPressed is still false, that is, if nothing has set it
	/// since SettingButton cleared it.
	/// </summary>
	void PauseForSetting()
	{
		if(!ControlButtonIsPressed)
		{
			Time.timeScale = 0;
		}
	}

	public void GameOverFunc()
	{
		// The panel appears 2 s of scaled time later, then GameOver sets timeScale to 1 so the
		// scene keeps running behind it.
		Invoke("GameOver",2.0f);
		
	}

	void GameOver()
	{
		if(PlayerPrefs.GetInt("RemoveAds")!=1)
		{

		}
		GameOverPanel.gameObject.SetActive(true);
		Time.timeScale = 1;
	}

	public void NextButton()
	{
		// Stores 4 under PanelNumber before the scene change, so a script in MainMenu can read it
		// after the load.
		PlayerPrefs.SetInt("PanelNumber",4); 
		Application.LoadLevel("MainMenu");
	}

	public 	void Active_MiniMap()
	{
		// Null slots in the inspector array are skipped, so unassigned entries do no harm.
		for(int i=0; i<MiniMapObj.Length; i++)
		{
			if(MiniMapObj[i]!=null)
			{			
				MiniMapObj[i].gameObject.SetActive(true);

			}
		}
	}

	public 	void Deative_MiniMap()
	{
		for(int i=0; i<MiniMapObj.Length; i++)
		{
			if(MiniMapObj[i]!=null)
			{			
				MiniMapObj[i].gameObject.SetActive(false);

			}
		}
	}

	public 	void Active_PausePanel()
	{
		for(int i=0; i<PausePanel.Length; i++)
		{
			if(PausePanel[i]!=null)
			{			
				PausePanel[i].gameObject.SetActive(true);

			}
		}
	}

	/// <summary>
	/// Every entry is dereferenced, so this loop needs PausePanel to have no null slots.
	/// </summary>
	public 	void Deactive_PausePanel()
	{
		for(int i=0; i<PausePanel.Length; i++)
		{
			{			
			PausePanel[i].gameObject.SetActive(false);
			
			}
		}
	}

	/// <summary>
	/// Easy, Medium and Hard store DifficultyLevel as 0, 1 and 2, set FirstTime, show the loading
	/// overlay, then load the scene whose name is stored under LevelName.
	/// </summary>
	public void Easy()
	{
		
		PlayerPrefs.SetInt("FirstTime",1);
		PlayerPrefs.SetInt("DifficultyLevel",0);
		CanvasPanelHandler.Instance.DifficultyLevelLoading.gameObject.SetActive(true);

		Application.LoadLevel(PlayerPrefs.GetString("LevelName"));
	}

	public void Medium()
	{
		
		PlayerPrefs.SetInt("FirstTime",1);
		PlayerPrefs.SetInt("DifficultyLevel",1);
		CanvasPanelHandler.Instance.DifficultyLevelLoading.gameObject.SetActive(true);

		Application.LoadLevel(PlayerPrefs.GetString("LevelName"));
	}

	public void Hard()
	{
		
		PlayerPrefs.SetInt("FirstTime",1);
		PlayerPrefs.SetInt("DifficultyLevel",2);
		CanvasPanelHandler.Instance.DifficultyLevelLoading.gameObject.SetActive(true);
		Application.LoadLevel(PlayerPrefs.GetString("LevelName"));
	}

	/// <summary>
	/// These settings variants only store the difficulty and load nothing.
	/// </summary>
	public void Easy_Setting()
	{
		
		PlayerPrefs.SetInt("DifficultyLevel",0);
	}

	public void Medium_Setting()
	{
		
		PlayerPrefs.SetInt("DifficultyLevel",1);
	}

	public void Hard_Setting()
	{
		
		PlayerPrefs.SetInt("DifficultyLevel",2);
	}

	public void SettingButton_MainMenu()
	{
		SettingPanel.gameObject.SetActive(true);
	}

	public void SettingButton_MainMenu_Select()
	{
		SettingPanel.gameObject.SetActive(false);
	}

}
