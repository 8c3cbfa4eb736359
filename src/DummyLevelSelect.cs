/*
 * Each public method stores a level number from 1 to 8 under the LevelSelected preference and then
 * loads the scene named Level. GameManager reads that same key in its Awake.
 */
using UnityEngine;

public class DummyLevelSelect : MonoBehaviour {

	public void Level1 () {
		PlayerPrefs.SetInt ("LevelSelected", 1);
		LoadLevel ();
	}

	public void Level2 () {
		PlayerPrefs.SetInt ("LevelSelected", 2);
		LoadLevel ();
	}
	public void Level3 () {
		PlayerPrefs.SetInt ("LevelSelected", 3);
		LoadLevel ();
	}
	public void Level4 () {
		PlayerPrefs.SetInt ("LevelSelected", 4);
		LoadLevel ();
	}
	public void Level5 () {
		PlayerPrefs.SetInt ("LevelSelected", 5);
		LoadLevel ();
	}
	public void Level6 () {
		PlayerPrefs.SetInt ("LevelSelected", 6);
		LoadLevel ();
	}
	public void Level7 () {
		PlayerPrefs.SetInt ("LevelSelected", 7);
		LoadLevel ();
	}
	public void Level8 () {
		PlayerPrefs.SetInt ("LevelSelected", 8);
		LoadLevel ();
	}

	/// <summary>
	/// This runs only after the preference write, so the loaded scene reads the new value.
	/// </summary>
	void LoadLevel () {
		Application.LoadLevel ("Level");
	}
}
