/*
 * Loads sound, music, auto-target and two-shoot settings from PlayerPrefs into toggles and objects
 * in Awake, and the public methods switch each setting when called. Sound and Music store 1 for on
 * and 2 for off, so an unsaved 0 counts as on. TwoShoot stores 2 for on, so 0 or 1 counts as off.
 * AutoTarget stores 0 or 1 and skips switching while the first flag is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingScript : MonoBehaviour {

	public GameObject SoundButton;
	public GameObject MusicButton;
	public GameObject AutoTargetButton;
	public GameObject TwoShoot;
	public GameObject FireButton;
	/// <summary>
	/// Set in Awake. It is cleared by the first AutoTarget call or by FirstFalse after 1.5 seconds,
	/// and while it is true AutoTarget does not switch the stored value.
	/// </summary>
	bool first;

	public GameObject BikeSound;
	public GameObject JeepSound;
	public GameObject TruckSound;

	public GameObject AudioListenerGameObject;

	void Awake() {
		// SOUND
		if (PlayerPrefs.GetInt ("Sound") == 0 || PlayerPrefs.GetInt ("Sound") == 1) {
			if(AudioListenerGameObject) AudioListenerGameObject.GetComponent<AudioListener>().enabled = true;
			SoundButton.GetComponent<Toggle>().isOn = true;
			PlayerPrefs.SetInt("Sound", 1);
		} else {
			if(AudioListenerGameObject) AudioListenerGameObject.GetComponent<AudioListener>().enabled = false;
			SoundButton.GetComponent<Toggle>().isOn = false;
			PlayerPrefs.SetInt("Sound", 2);
		}

		// MUSIC
		if (PlayerPrefs.GetInt ("Music") == 0 || PlayerPrefs.GetInt ("Music") == 1) {
			MusicButton.GetComponent<Toggle>().isOn = true;
			PlayerPrefs.SetInt("Music", 1);
			if(BikeSound) BikeSound.gameObject.SetActive(true);
			if(JeepSound) JeepSound.gameObject.SetActive(true);
			if(TruckSound) TruckSound.gameObject.SetActive(true);
		} else {
			MusicButton.GetComponent<Toggle>().isOn = false;
			PlayerPrefs.SetInt("Music", 2);
			if(BikeSound) BikeSound.gameObject.SetActive(false);
			if(JeepSound) JeepSound.gameObject.SetActive(false);
			if(TruckSound) TruckSound.gameObject.SetActive(false);
		}
		//AUTO TARGET
		if (PlayerPrefs.GetInt ("AutoTarget") == 0) {
			// Both branches set first and write the same value back, so the only difference
			// between them is the toggle state.
			first = true;
			PlayerPrefs.SetInt ("AutoTarget", 0);
			AutoTargetButton.GetComponent<Toggle>().isOn = false;
		} else {
			first = true;
			PlayerPrefs.SetInt("AutoTarget", 1);
			AutoTargetButton.GetComponent<Toggle>().isOn = true;
		}
		//ONE SHOOT OR TWO SHOOT
		if(PlayerPrefs.GetInt("TwoShoot") == 1 || PlayerPrefs.GetInt("TwoShoot") == 0){
			// A stored 0 or 1 means one-shot mode, so the separate fire button is hidden.
			TwoShoot.GetComponent<Toggle>().isOn = false;
			if(FireButton) this.FireButton.gameObject.SetActive(false);
		} else {
			TwoShoot.GetComponent<Toggle>().isOn = true;
			this.FireButton.gameObject.SetActive(true);
		}


		// Clears first after 1.5 seconds even if AutoTarget is never called.
		Invoke ("FirstFalse", 1.5f);

		print("Before Func: " + PlayerPrefs.GetInt("AutoTarget"));
	}

	public void Sound() {
		// A stored 1 means on, so it goes to the else branch: the value becomes 2 and the listener
		// is disabled. A stored 2 or 0 becomes 1.
		if (PlayerPrefs.GetInt ("Sound") == 0 || PlayerPrefs.GetInt ("Sound") == 2) {
			if(AudioListenerGameObject) AudioListenerGameObject.GetComponent<AudioListener>().enabled = true;
			PlayerPrefs.SetInt("Sound", 1);
		} else {
			if(AudioListenerGameObject) AudioListenerGameObject.GetComponent<AudioListener>().enabled = false;
			PlayerPrefs.SetInt("Sound", 2);
		}
	}

	public void Music() {
		// Works like Sound: a stored 0 or 2 becomes 1 and the vehicle sound objects are shown,
		// while a stored 1 becomes 2 and they are hidden.
		if (PlayerPrefs.GetInt ("Music") == 0 || PlayerPrefs.GetInt ("Music") == 2) {
			PlayerPrefs.SetInt("Music", 1);
			if(BikeSound) BikeSound.gameObject.SetActive(true);
			if(JeepSound) JeepSound.gameObject.SetActive(true);
			if(TruckSound) TruckSound.gameObject.SetActive(true);
		} else {
			PlayerPrefs.SetInt("Music", 2);
			if(BikeSound) BikeSound.gameObject.SetActive(false);
			if(JeepSound) JeepSound.gameObject.SetActive(false);
			if(TruckSound) TruckSound.gameObject.SetActive(false);
		}
	}

	public void TwoShootFunc() {
		// A stored 0 or 1 switches to two-shoot mode, which is saved as 2 and shows the fire
		// button.
		if (PlayerPrefs.GetInt ("TwoShoot") == 0 || PlayerPrefs.GetInt ("TwoShoot") == 1) {
			this.FireButton.gameObject.SetActive(true);
			PlayerPrefs.SetInt("TwoShoot", 2);
		} else {
			this.FireButton.gameObject.SetActive(false);
			PlayerPrefs.SetInt("TwoShoot", 1);
		}
	}

	public void AutoTarget() {
		// While first is true the call only clears the flag. After that, each call switches the
		// value between 0 and 1.
		if (!first) {
			if (PlayerPrefs.GetInt ("AutoTarget") == 0) {
				PlayerPrefs.SetInt ("AutoTarget", 1);
			} else {
				PlayerPrefs.SetInt ("AutoTarget", 0);
			}
		}
		else {
			first = false;
		}
		print ("After Func: " + PlayerPrefs.GetInt ("AutoTarget"));
	}

	void FirstFalse() {
		first = false;
	}
}
