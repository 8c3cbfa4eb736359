/*
 * Static flags and handlers for the on-screen buttons. Other code reads the static flags through
 * the class, and reaches the rest through Instance, which Awake sets to the latest scene's object.
 * Some handlers use Invoke to restore reload sound or a button image after a fixed delay.
 */
using UnityEngine;

using UnityEngine.UI;

public class ButtonController : MonoBehaviour {
	public static bool PrevWeapon;
	public static bool Fire;
	public static bool PickUpWeapon;

	public Sprite DefaultTexture;
	public Sprite ClickTexture;

	public Sprite WalkTexture;
	public Sprite RunTexture;


	public GameObject SettingSliderButton;
	public GameObject SettingPanel;

	public GameObject StealthKillObj;
	public GameObject WalkAndRunObj;

	bool Walk = true;


	public static ButtonController Instance;

	public static bool NextWeapon = false;


	/// <summary>
	/// Static fields outlive scene loads, so Awake clears any switch or pick-up request left from a
	/// previous scene.
	/// </summary>
	void Awake(){
		Instance = this;

		 NextWeapon = false;
		PrevWeapon = false;
		PickUpWeapon = false;
	}


	public void NextButton()
	{
		// Reload sound is muted while switching weapons; the ReloadSound callback re-enables it 3
		// s later.
		CharacterAudioManager.Instance.ReloadSound = false;
		NextWeapon = true;
		Invoke ("ReloadSound",3f);
	}

	public void PreviousButton()
	{
		CharacterAudioManager.Instance.ReloadSound = false;
		
		PrevWeapon = true;
		Invoke ("ReloadSound",3f);
	}
	
	public void PickUpWeaponButton()
	{
		PickUpWeapon = true;
	}

	/// <summary>
	/// Walk starts true, so the first press sets StateManager walk to false and shows WalkTexture;
	/// each press flips both again.
	/// </summary>
	public void WalkOrRunButton()
	{
		if (Walk) {
			WalkAndRunObj.GetComponent<Image>().sprite = WalkTexture;
			StateManager.Instance.walk = false;
			Walk = false;
		} else {
			WalkAndRunObj.GetComponent<Image>().sprite = RunTexture;
			StateManager.Instance.walk = true;
			Walk = true;
		}
	}

	void ReloadSound()
	{
		CharacterAudioManager.Instance.ReloadSound = true;
	}

	public void StealthKillButton(){

		// Runs the player-to-enemy raycast first, then swaps the HUD to the sets listed on
		// StealthKill and hides its own button.
		StealthKill.Instance.PlayerToEnemyRaycast ();
		
		for (int i = 0; i < StealthKill.Instance.DisableButtonsDuringStealthKill.Length; i++) {
			StealthKill.Instance.DisableButtonsDuringStealthKill [i].gameObject.SetActive (false);
		}
		
		for (int i = 0; i < StealthKill.Instance.EnableGameObjectDuringStealthKill.Length; i++) {
			StealthKill.Instance.EnableGameObjectDuringStealthKill [i].gameObject.SetActive (true);
		}
		
		StealthKillObj.gameObject.SetActive(false);


	}

	public void SettingSlider(){
		print ("INS");
		// During the 1 s delay the sprite is null, so a press in that window takes the else branch
		// and plays SettingOf.
		if (SettingSliderButton.GetComponent<Image> ().sprite == DefaultTexture) {
			SettingSliderButton.GetComponent<Image> ().sprite = null;
			var temp = SettingSliderButton.GetComponent<Image> ().color;
			temp.a = 0f;
			SettingSliderButton.GetComponent<Image> ().color = temp;
			Invoke ("ClickTextureFunc", 1f);
			SettingPanel.GetComponent<Animation>().Play("SettingOn");
		} else {
			SettingSliderButton.GetComponent<Image>().sprite = null;
			var temp = SettingSliderButton.GetComponent<Image> ().color;
			temp.a = 0f;
			SettingSliderButton.GetComponent<Image> ().color = temp;
			Invoke ("DefaultTextureFunc", 1f);
			SettingPanel.GetComponent<Animation>().Play("SettingOf");
		}
	}

	/// <summary>
	/// Runs 1 s after opening: restores full alpha and shows ClickTexture, so the next press takes
	/// the closing branch.
	/// </summary>
	void ClickTextureFunc(){
		var temp = SettingSliderButton.GetComponent<Image> ().color;
			temp.a = 1f;
			SettingSliderButton.GetComponent<Image> ().color = temp;
		SettingSliderButton.GetComponent<Image>().sprite = ClickTexture;
	}

	void DefaultTextureFunc(){
		var temp = SettingSliderButton.GetComponent<Image> ().color;
		temp.a = 1f;
		SettingSliderButton.GetComponent<Image> ().color = temp;
		SettingSliderButton.GetComponent<Image>().sprite = DefaultTexture;
	}


	public void RestartButton(){

		Application.LoadLevel ("LevelSelection");
	}

}
