/*
 * Sets up the scene for the level number stored under the LevelSelected preference. Awake
 * publishes the instance, then for levels 1 to 10 calls ActivateLevel, which re-reads the same key
 * and leaves exactly one of the ten level objects active. Awake then detaches one terrain for
 * every level but 2, places and activates the player, and picks the skybox. Any other stored
 * value, including the default 0 when the key is absent, matches no branch and leaves the scene as
 * authored.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
	
	/// <summary>
	/// Marked serializable so each GameState entry shows its tuning numbers in the Inspector.
	/// </summary>
	[System.Serializable]	public class GameStates{
		
		public float FieldOfView;
		public float PlayerShootSound;
		public float PlayerHitPointSound;
		public float EnemyFollowDistance;
		public float AlertOtherEnemyDistance;
		public float EnemySpeed;
		public int HowManyBulletDamagePlayer;
		public float EnemyDamage;
		
	}

	public GameStates[] GameState;

	/// <summary>
	/// Assigned in Awake, so other scripts can reach this manager from then on; if several
	/// instances exist, the last Awake to run wins.
	/// </summary>
	public static GameManager Instance;

	/// <summary>
	/// These are the root objects of the ten levels. Every branch of ActivateLevel calls SetActive
	/// on all ten, so each must be assigned or that call fails.
	/// </summary>
	public GameObject Level_1;
	public GameObject Level_2;
	public GameObject Level_3;
	public GameObject Level_4;
	public GameObject Level_5;
	public GameObject Level_6;
	public GameObject Level_7;
	public GameObject Level_8;
	public GameObject Level_9;
	public GameObject Level_10;

	/// <summary>
	/// Only element 0 is used: it is moved to the level's start position and its parent object is
	/// activated, so element 0 must have a parent.
	/// </summary>
	public GameObject[] PlayerControls;

	/// <summary>
	/// Awake indexes this through a fixed table, not in level order: level 1 uses index 3, level 2
	/// index 6, level 5 index 0. Indices 0 to 9 are all used, so ten entries are required.
	/// </summary>
	public Vector3[] Player_Positions_AcordToLevel;

	/// <summary>
	/// Levels 1 to 5 use index N-1, level 6 reuses index 4, and levels 7 to 10 all use index 6, so
	/// at least seven materials are needed.
	/// </summary>
	public Material[] Skybox_According_To_Level;

	/// <summary>
	/// Setting a terrain's parent to null moves it to the scene root, so it no longer inherits its
	/// former parent's position or active state. Levels 1 and 8 detach the first terrain, 3 and 5
	/// the second, 4, 9 and 10 the third, and 6 and 7 the fourth. Level 2 detaches none.
	/// </summary>
	public GameObject First_Terrain;
	public GameObject Second_Terrain;
	public GameObject Third_Terrain;
	public GameObject Fourth_Terrain;

	/// <summary>
	/// ActivateLevel reads the same key again, so both methods pick the same level as long as the
	/// value does not change in between.
	/// </summary>
	void Awake () {
		Instance = this;

		// Example: a stored 4 fails the first three tests, activates Level_4, detaches
		// Third_Terrain, places the player at position index 2 and sets skybox index 3.
		if (PlayerPrefs.GetInt("LevelSelected") == 1) {
			ActivateLevel ();

			First_Terrain.transform.parent = null;

			// In levels 1 to 3 the player is moved before its parent is activated; from level 4 on
			// the order is reversed. The final position is the same either way.
			PlayerControls[0].transform.position = Player_Positions_AcordToLevel [3];
			PlayerControls[0].gameObject.transform.parent.gameObject.SetActive(true);
			// Replaces the scene-wide sky material.
			RenderSettings.skybox = Skybox_According_To_Level [0];
		} else if (PlayerPrefs.GetInt("LevelSelected") == 2) {
			ActivateLevel ();
			PlayerControls[0].transform.position = Player_Positions_AcordToLevel [6];
			PlayerControls[0].gameObject.transform.parent.gameObject.SetActive(true);
			RenderSettings.skybox = Skybox_According_To_Level [1];
		} else if (PlayerPrefs.GetInt("LevelSelected") == 3) {
			ActivateLevel ();

			Second_Terrain.transform.parent = null;

			PlayerControls[0].transform.position = Player_Positions_AcordToLevel [4];
			PlayerControls[0].gameObject.transform.parent.gameObject.SetActive(true);
			RenderSettings.skybox = Skybox_According_To_Level [2];

		} else if (PlayerPrefs.GetInt("LevelSelected") == 4) {
			ActivateLevel ();

			Third_Terrain.transform.parent = null;

			PlayerControls[0].gameObject.transform.parent.gameObject.SetActive(true);
			PlayerControls[0].transform.position = Player_Positions_AcordToLevel [2];
			RenderSettings.skybox = Skybox_According_To_Level [3];

		} else if (PlayerPrefs.GetInt("LevelSelected") == 5) {
			ActivateLevel ();

			Second_Terrain.transform.parent = null;

			PlayerControls[0].gameObject.transform.parent.gameObject.SetActive(true);
			PlayerControls[0].transform.position = Player_Positions_AcordToLevel [0];
			RenderSettings.skybox = Skybox_According_To_Level [4];
		}else if (PlayerPrefs.GetInt("LevelSelected") == 6) {
			ActivateLevel ();

			Fourth_Terrain.transform.parent = null;

			PlayerControls[0].gameObject.transform.parent.gameObject.SetActive(true);
			PlayerControls[0].transform.position = Player_Positions_AcordToLevel [5];
			RenderSettings.skybox = Skybox_According_To_Level [4];
		}else if (PlayerPrefs.GetInt("LevelSelected") == 7) {
			ActivateLevel ();

			Fourth_Terrain.transform.parent = null;

			PlayerControls[0].gameObject.transform.parent.gameObject.SetActive(true);
			PlayerControls[0].transform.position = Player_Positions_AcordToLevel [1];
			RenderSettings.skybox = Skybox_According_To_Level [6];
		}else if (PlayerPrefs.GetInt("LevelSelected") == 8) {
			ActivateLevel ();

			First_Terrain.transform.parent = null;

			PlayerControls[0].gameObject.transform.parent.gameObject.SetActive(true);
			PlayerControls[0].transform.position = Player_Positions_AcordToLevel [8];
			RenderSettings.skybox = Skybox_According_To_Level [6];
		}else if (PlayerPrefs.GetInt("LevelSelected") == 9) {
			ActivateLevel ();

			Third_Terrain.transform.parent = null;

			PlayerControls[0].gameObject.transform.parent.gameObject.SetActive(true);
			PlayerControls[0].transform.position = Player_Positions_AcordToLevel [7];
			RenderSettings.skybox = Skybox_According_To_Level [6];
		}else if (PlayerPrefs.GetInt("LevelSelected") == 10) {
			ActivateLevel ();

			Third_Terrain.transform.parent = null;

			PlayerControls[0].gameObject.transform.parent.gameObject.SetActive(true);
			PlayerControls[0].transform.position = Player_Positions_AcordToLevel [9];
			RenderSettings.skybox = Skybox_According_To_Level [6];
		}
	}

	void Start () {
		
	}

	/// <summary>
	/// Enables exactly one of the ten level objects and disables the rest, chosen by the same
	/// preference Awake tested. A value outside 1 to 10 changes nothing. Only level 1 logs a
	/// message, and only level 2 schedules HIDEBANNER three seconds later.
	/// </summary>
	void ActivateLevel () {
		if (PlayerPrefs.GetInt ("LevelSelected") == 1) {
			print ("LEVEL_1");
			Level_1.gameObject.SetActive (true);

			Level_2.gameObject.SetActive (false);
			Level_3.gameObject.SetActive (false);
			Level_4.gameObject.SetActive (false);
			Level_5.gameObject.SetActive (false);
			Level_6.gameObject.SetActive (false);
			Level_7.gameObject.SetActive (false);
			Level_8.gameObject.SetActive (false);
			Level_9.gameObject.SetActive (false);
			Level_10.gameObject.SetActive (false);

		} else if (PlayerPrefs.GetInt ("LevelSelected") == 2) {
			Level_1.gameObject.SetActive (false);
			Level_2.gameObject.SetActive (true);
			Level_3.gameObject.SetActive (false);
			Level_4.gameObject.SetActive (false);
			Level_5.gameObject.SetActive (false);
			Level_6.gameObject.SetActive (false);
			Level_7.gameObject.SetActive (false);
			Level_8.gameObject.SetActive (false);
			Level_9.gameObject.SetActive (false);
			Level_10.gameObject.SetActive (false);

			Invoke ("HIDEBANNER",3);

		} else if (PlayerPrefs.GetInt ("LevelSelected") == 3) {
			Level_1.gameObject.SetActive (false);
			Level_2.gameObject.SetActive (false);
			Level_3.gameObject.SetActive (true);
			Level_4.gameObject.SetActive (false);
			Level_5.gameObject.SetActive (false);
			Level_6.gameObject.SetActive (false);
			Level_7.gameObject.SetActive (false);
			Level_8.gameObject.SetActive (false);
			Level_9.gameObject.SetActive (false);
			Level_10.gameObject.SetActive (false);
		} else if (PlayerPrefs.GetInt ("LevelSelected") == 4) {
			Level_1.gameObject.SetActive (false);
			Level_2.gameObject.SetActive (false);
			Level_3.gameObject.SetActive (false);
			Level_4.gameObject.SetActive (true);
			Level_5.gameObject.SetActive (false);
			Level_6.gameObject.SetActive (false);
			Level_7.gameObject.SetActive (false);
			Level_8.gameObject.SetActive (false);
			Level_9.gameObject.SetActive (false);
			Level_10.gameObject.SetActive (false);
		} else if (PlayerPrefs.GetInt ("LevelSelected") == 5) {
			Level_1.gameObject.SetActive (false);
			Level_2.gameObject.SetActive (false);
			Level_3.gameObject.SetActive (false);
			Level_4.gameObject.SetActive (false);
			Level_5.gameObject.SetActive (true);
			Level_6.gameObject.SetActive (false);
			Level_7.gameObject.SetActive (false);
			Level_8.gameObject.SetActive (false);
			Level_9.gameObject.SetActive (false);
			Level_10.gameObject.SetActive (false);	
		}else if (PlayerPrefs.GetInt ("LevelSelected") == 6) {
			Level_1.gameObject.SetActive (false);
			Level_2.gameObject.SetActive (false);
			Level_3.gameObject.SetActive (false);
			Level_4.gameObject.SetActive (false);
			Level_5.gameObject.SetActive (false);
			Level_6.gameObject.SetActive (true);
			Level_7.gameObject.SetActive (false);
			Level_8.gameObject.SetActive (false);
			Level_9.gameObject.SetActive (false);
			Level_10.gameObject.SetActive (false);	
		}else if (PlayerPrefs.GetInt ("LevelSelected") == 7) {
			Level_1.gameObject.SetActive (false);
			Level_2.gameObject.SetActive (false);
			Level_3.gameObject.SetActive (false);
			Level_4.gameObject.SetActive (false);
			Level_5.gameObject.SetActive (false);
			Level_6.gameObject.SetActive (false);
			Level_7.gameObject.SetActive (true);
			Level_8.gameObject.SetActive (false);
			Level_9.gameObject.SetActive (false);
			Level_10.gameObject.SetActive (false);	
		}else if (PlayerPrefs.GetInt ("LevelSelected") == 8) {
			Level_1.gameObject.SetActive (false);
			Level_2.gameObject.SetActive (false);
			Level_3.gameObject.SetActive (false);
			Level_4.gameObject.SetActive (false);
			Level_5.gameObject.SetActive (false);
			Level_6.gameObject.SetActive (false);
			Level_7.gameObject.SetActive (false);
			Level_8.gameObject.SetActive (true);
			Level_9.gameObject.SetActive (false);
			Level_10.gameObject.SetActive (false);	
		}else if (PlayerPrefs.GetInt ("LevelSelected") == 9) {
			Level_1.gameObject.SetActive (false);
			Level_2.gameObject.SetActive (false);
			Level_3.gameObject.SetActive (false);
			Level_4.gameObject.SetActive (false);
			Level_5.gameObject.SetActive (false);
			Level_6.gameObject.SetActive (false);
			Level_7.gameObject.SetActive (false);
			Level_8.gameObject.SetActive (false);
			Level_9.gameObject.SetActive (true);
			Level_10.gameObject.SetActive (false);	
		}else if (PlayerPrefs.GetInt ("LevelSelected") == 10) {
			Level_1.gameObject.SetActive (false);
			Level_2.gameObject.SetActive (false);
			Level_3.gameObject.SetActive (false);
			Level_4.gameObject.SetActive (false);
			Level_5.gameObject.SetActive (false);
			Level_6.gameObject.SetActive (false);
			Level_7.gameObject.SetActive (false);
			Level_8.gameObject.SetActive (false);
			Level_9.gameObject.SetActive (false);
			Level_10.gameObject.SetActive (true);	
		}
	}

	void HIDEBANNER () {
	}

}
