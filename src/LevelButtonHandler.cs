/*
 * Drives the level-select buttons. On wake it clears the per-area selection keys and swaps
 * unlocked city and zoo buttons to their level sprites. A button press picks a level from the
 * shared stage counter. A successful pick stores LevelSelected in PlayerPrefs, shows the loading
 * panels and switches CanvasPanelHandler from level selection to weapon selection.
 * DisableLoadingObj hides those panels again.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelButtonHandler : MonoBehaviour {

	/// <summary>
	/// Buttons whose Image sprite is compared with LockTexture and replaced from LevelsTexture by
	/// index.
	/// </summary>
	public GameObject[] CityLevels; //buttons

	public GameObject[] ZooLevels;

	public GameObject[] MountainLevels;

	public Sprite LockTexture;
	/// <summary>
	/// Indexed in step with the button arrays, so it needs at least as many entries as the highest
	/// completed count read in Awake.
	/// </summary>
	public Sprite[] LevelsTexture;

	public GameObject[] LoadingPanels;

	
	public GameObject CityLevel_Canvas;
	public GameObject ZooLevel_Canvas;
	public GameObject Mountain_Canvas;

	/// <summary>
	/// Set in Awake, so the last instance to wake is the one exposed.
	/// </summary>
	public static LevelButtonHandler Instance;
	void Awake () {
		Instance = this;

		// Runs every time this component wakes, so any earlier selection flags are reset to 0.
		PlayerPrefs.SetInt ("CityLevel_Selected", 0);
		PlayerPrefs.SetInt ("ZooLevel_Selected", 0);
		PlayerPrefs.SetInt ("MountainLevel_Selected", 0);
		// The loop starts at 1, so button 0 is never touched here. With CityLevel_Completed = 3,
		// buttons 1 and 2 get their sprites, and a missing key reads as 0 and swaps nothing.
		for (int i = 1; i < PlayerPrefs.GetInt ("CityLevel_Completed"); i++) {
			CityLevels [i].GetComponent<Image> ().sprite = LevelsTexture [i];
		}
		for (int i = 1; i < PlayerPrefs.GetInt ("ZooLevel_Completed"); i++) {
			ZooLevels [i].GetComponent<Image> ().sprite = LevelsTexture [i];
		}
	}
	// Use this for initialization
	void Start () {
		
	}
	public void CityLevel_1(){
		

		// Acts only when the first city button no longer shows the lock sprite; otherwise the
		// press is ignored.
		if (CityLevels [0].gameObject.GetComponent<Image> ().sprite != LockTexture) {
			
			SoundEffectsHelper.Instance.ButtonClickSoundEffect ();

			// Counter 0 opens level 1 with no check. A counter n from 1 to 9 opens level n + 1
			// only if Level{n}Completed is 1, and any other counter does nothing. Some branches
			// also write LevelName.
			if (StagesSelectionWithAnimation.Counter == 0) {
				ShowInterstitial_Ad ();
				PlayerPrefs.SetInt ("LevelSelected", 1);
				CanvasPanelHandler.Instance.WeaponSelection.gameObject.SetActive (true);
				CanvasPanelHandler.Instance.LevelSelection.gameObject.SetActive (false);
				PlayerPrefs.SetString ("LevelName", "Level");
			} else if (StagesSelectionWithAnimation.Counter == 1) {
				if (PlayerPrefs.GetInt ("Level1Completed") == 1) {
					ShowInterstitial_Ad ();
					PlayerPrefs.SetInt ("LevelSelected", 2);
					CanvasPanelHandler.Instance.WeaponSelection.gameObject.SetActive (true);
					CanvasPanelHandler.Instance.LevelSelection.gameObject.SetActive (false);
				}
			} else if (StagesSelectionWithAnimation.Counter == 2) {
				if (PlayerPrefs.GetInt ("Level2Completed") == 1) {
					ShowInterstitial_Ad ();
					PlayerPrefs.SetInt ("LevelSelected", 3);
					CanvasPanelHandler.Instance.WeaponSelection.gameObject.SetActive (true);
					CanvasPanelHandler.Instance.LevelSelection.gameObject.SetActive (false);
					PlayerPrefs.SetString ("LevelName", "Level");
				}
			} else if (StagesSelectionWithAnimation.Counter == 3) {
				if (PlayerPrefs.GetInt ("Level3Completed") == 1) {
					ShowInterstitial_Ad ();
					PlayerPrefs.SetInt ("LevelSelected", 4);
					CanvasPanelHandler.Instance.WeaponSelection.gameObject.SetActive (true);
					CanvasPanelHandler.Instance.LevelSelection.gameObject.SetActive (false);
				}
			} else if (StagesSelectionWithAnimation.Counter == 4) {
				if (PlayerPrefs.GetInt ("Level4Completed") == 1) {
					ShowInterstitial_Ad ();
					PlayerPrefs.SetInt ("LevelSelected", 5);
					CanvasPanelHandler.Instance.WeaponSelection.gameObject.SetActive (true);
					CanvasPanelHandler.Instance.LevelSelection.gameObject.SetActive (false);
					PlayerPrefs.SetString ("LevelName", "Level");
				}
			} else if (StagesSelectionWithAnimation.Counter == 5) {
				if (PlayerPrefs.GetInt ("Level5Completed") == 1) {
					ShowInterstitial_Ad ();
					PlayerPrefs.SetInt ("LevelSelected", 6);
					CanvasPanelHandler.Instance.WeaponSelection.gameObject.SetActive (true);
					CanvasPanelHandler.Instance.LevelSelection.gameObject.SetActive (false);
				}
			} else if (StagesSelectionWithAnimation.Counter == 6) {
				if (PlayerPrefs.GetInt ("Level6Completed") == 1) {
					ShowInterstitial_Ad ();
					PlayerPrefs.SetInt ("LevelSelected", 7);
					CanvasPanelHandler.Instance.WeaponSelection.gameObject.SetActive (true);
					CanvasPanelHandler.Instance.LevelSelection.gameObject.SetActive (false);
					PlayerPrefs.SetString ("LevelName", "Level");
				}
			} else if (StagesSelectionWithAnimation.Counter == 7) {
				if (PlayerPrefs.GetInt ("Level7Completed") == 1) {
					ShowInterstitial_Ad ();
					PlayerPrefs.SetInt ("LevelSelected", 8);
					CanvasPanelHandler.Instance.WeaponSelection.gameObject.SetActive (true);
					CanvasPanelHandler.Instance.LevelSelection.gameObject.SetActive (false);
					PlayerPrefs.SetString ("LevelName", "Level");
				}
			} else if (StagesSelectionWithAnimation.Counter == 8) {
				if (PlayerPrefs.GetInt ("Level8Completed") == 1) {
					ShowInterstitial_Ad ();
					PlayerPrefs.SetInt ("LevelSelected", 9);
					CanvasPanelHandler.Instance.WeaponSelection.gameObject.SetActive (true);
					CanvasPanelHandler.Instance.LevelSelection.gameObject.SetActive (false);
					PlayerPrefs.SetString ("LevelName", "Level");
				}
			} else if (StagesSelectionWithAnimation.Counter == 9) {
				if (PlayerPrefs.GetInt ("Level9Completed") == 1) {
					ShowInterstitial_Ad ();
					PlayerPrefs.SetInt ("LevelSelected", 10);
					CanvasPanelHandler.Instance.WeaponSelection.gameObject.SetActive (true);
					CanvasPanelHandler.Instance.LevelSelection.gameObject.SetActive (false);
					PlayerPrefs.SetString ("LevelName", "Level");
				}
			}
				
		}

		
		
	}

	/// <summary>
	/// Hides every non-null loading panel and skips null slots in the array.
	/// </summary>
	public void DisableLoadingObj(){
		for (int i = 0; i < LoadingPanels.Length; i++) {
			if (LoadingPanels[i] != null) {
				LoadingPanels [i].gameObject.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Shows every non-null loading panel; each successful level pick calls it before switching
	/// panels.
	/// </summary>
	void ShowInterstitial_Ad ()
	{
		
		for (int i = 0; i < LoadingPanels.Length; i++) {
			if (LoadingPanels[i] != null) {
				LoadingPanels [i].gameObject.SetActive (true);

			}
		}
		if (PlayerPrefs.GetInt ("RemoveAds") != 1) {
		}
	}

}
