/*
 * Chooses which menu panel the scene opens on from the saved integer "PanelNumber", then switches
 * panels in response to button handlers by deactivating one GameObject and activating the next.
 * Awake sets the static Instance so other scripts can reach this handler. Most handlers first play
 * a click sound through SoundEffectsHelper. Choices are kept in PlayerPrefs: "ModeSelected"
 * records the picked mode, and "ZooEnv" decides whether the zoo mode opens or control passes to
 * ZooBuy.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasPanelHandler : MonoBehaviour {

	public GameObject LoadingPanel;
	public GameObject MainMenuPanel;
	public GameObject FreeAndLevel_WeaponSelection;
	public GameObject WeaponSelection;
	public GameObject LevelSelection;
	public GameObject ModeLevel_Zoo;
	public GameObject ModeLevel_Mountain;
	public GameObject ZooMode;
	public GameObject MountainMode;
	public GameObject NoAdsButton;
	public GameObject DifficultyLevel;
	public GameObject DifficultyLevelLoading;

	public static CanvasPanelHandler Instance;

	// Use this for initialization
	void Awake () {
		AdmobAd.Instance().LoadInterstitialAd();

		Instance = this;
		// Only these four panels are reset here; the others keep whatever active state the scene
		// gives them.
		LoadingPanel.gameObject.SetActive (false);
		MainMenuPanel.gameObject.SetActive (false);
		WeaponSelection.gameObject.SetActive (false);
		LevelSelection.gameObject.SetActive (false);

		// GetInt returns 0 when the key was never saved, so a first launch opens the loading
		// panel; any other unlisted value, such as 3, activates none of these panels.
		if (PlayerPrefs.GetInt ("PanelNumber") == 0) {
			LoadingPanel.gameObject.SetActive (true);
		} else if (PlayerPrefs.GetInt ("PanelNumber") == 1) {
			MainMenuPanel.gameObject.SetActive (true);
		} else if (PlayerPrefs.GetInt ("PanelNumber") == 2) {
			FreeAndLevel_WeaponSelection.gameObject.SetActive (true);
		} 
		else if (PlayerPrefs.GetInt ("PanelNumber") == 4) {
			LevelSelection.gameObject.SetActive (true);
		}else if (PlayerPrefs.GetInt ("PanelNumber") == 5) {
			ModeLevel_Zoo.gameObject.SetActive (true);
		}else if (PlayerPrefs.GetInt ("PanelNumber") == 6) {
			ModeLevel_Mountain.gameObject.SetActive (true);
		}
				
		// A saved value of 1 hides the no-ads button.
		if (PlayerPrefs.GetInt ("RemoveAds")==1){	
			NoAdsButton.gameObject.SetActive(false);
		}
	}

	void OnApplicationPause(bool pauseStatus) {
		if (!pauseStatus) {
		}

	}

	void Start () {
	}


	public void PlayButton(){
		SoundEffectsHelper.Instance.ButtonClickSoundEffect ();
		MainMenuPanel.gameObject.SetActive (false);
		LevelSelection.gameObject.SetActive (true);
	}

	public void Mode(){
		SoundEffectsHelper.Instance.ButtonClickSoundEffect ();
		FreeAndLevel_WeaponSelection.gameObject.SetActive (false);
		WeaponSelection.gameObject.SetActive (true);
	}

	public void NoAds(){
	}

	public void CityLevel(){
		SoundEffectsHelper.Instance.ButtonClickSoundEffect ();
		// Records mode 1; ZooLevel records mode 2 instead.
		PlayerPrefs.SetInt ("ModeSelected", 1);
		WeaponSelection.gameObject.SetActive (false);
		LevelSelection.gameObject.SetActive (true);
	}

	public void ZooLevel(){
		SoundEffectsHelper.Instance.ButtonClickSoundEffect ();
		// The zoo mode opens only when ZooEnv is 1; otherwise ZooBuy is called and no panel
		// changes.
		if (PlayerPrefs.GetInt ("ZooEnv") == 1) {
			PlayerPrefs.SetInt ("ModeSelected", 2);
			WeaponSelection.gameObject.SetActive (false);
			ModeLevel_Zoo.gameObject.SetActive (true);
		} else {
			ZooBuy();
		}


	}



	public void MountainLevel(){
	}

	public void FreeMode(){
	}

	public void FreeModeLevel_Back(){
		SoundEffectsHelper.Instance.ButtonClickSoundEffect ();
		Application.LoadLevel("Selection");
	}
		
	public void Mode_Back(){
		Debug.Log ("MODE BACK");
		// Goes through LevelButtonHandler's static instance, so that instance must exist in the
		// scene when this handler runs.
		LevelButtonHandler.Instance.DisableLoadingObj ();
		SoundEffectsHelper.Instance.ButtonClickSoundEffect ();
		LevelSelection.gameObject.SetActive (true);
		WeaponSelection.gameObject.SetActive (false);
		MainMenuPanel.gameObject.SetActive (false);
	}

	public void LevelSelection_Back(){
		SoundEffectsHelper.Instance.ButtonClickSoundEffect ();
		MainMenuPanel.gameObject.SetActive (true);
		LevelSelection.gameObject.SetActive (false);
	}


	public void Update(){
				if (PlayerPrefs.GetInt ("remove_adds") != 1) {
					
				}

	}

	public void ZooBuy()
	{

	}
	
}
