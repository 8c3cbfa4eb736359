/*
 * Keeps the aim and camera sensitivity sliders in step with PlayerPrefs, and each public method
 * saves its slider's value when called.
 */
using UnityEngine;
using UnityEngine.UI;

public class SensitivityScript : MonoBehaviour {

	float Aim;
	float Cam;

	public GameObject AimObj;
	public GameObject CamObj;

	void Awake() {
		// GetFloat returns 0 for a missing key, so a zero in either key resets both to defaults
		// and leaves the sliders untouched.
		if (PlayerPrefs.GetFloat ("Aim") == 0 || PlayerPrefs.GetFloat ("Cam") == 0) {
			PlayerPrefs.SetFloat("Aim", 1.0f);
			PlayerPrefs.SetFloat("Cam", 0.5f);
		} else {
			AimObj.GetComponent<Slider>().value = PlayerPrefs.GetFloat("Aim");
			CamObj.GetComponent<Slider>().value = PlayerPrefs.GetFloat("Cam");
		}
	}

	public void Aim_Sensitivity() {
		Aim = AimObj.GetComponent<Slider> ().value;
		PlayerPrefs.SetFloat ("Aim", Aim);
	}

	public void Cam_Sensitivity() {
		Cam = CamObj.GetComponent<Slider> ().value;
		PlayerPrefs.SetFloat ("Cam", Cam);
	}
}
