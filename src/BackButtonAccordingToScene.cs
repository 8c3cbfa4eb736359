using UnityEngine;

public class BackButtonAccordingToScene : MonoBehaviour {

	/// <summary>
	/// ButtonScript.MainMenu clears it.
	/// </summary>
	public static bool EnableSelectLevel;
}
