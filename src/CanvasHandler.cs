using UnityEngine;

public class CanvasHandler : MonoBehaviour {

	/// <summary>
	/// ButtonScript.SettingButton sets it.
	/// </summary>
	public static bool Setting_bool;
}
