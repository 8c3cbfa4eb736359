/*
 * Sets an enemy's starting HealthFloat from the GameManager GameState entry picked by the saved
 * DifficultyLevel.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyHealth : MonoBehaviour {

	public Image HealthBar;
	[HideInInspector]
	public float HealthFloat;


	// Use this for initialization
	void Start () {

		// PlayerPrefs returns 0 for a missing key, so the first entry is used. A value outside 0
		// to 2 leaves HealthFloat at 0.
		if (PlayerPrefs.GetInt ("DifficultyLevel") == 0)
			HealthFloat = GameManager.Instance.GameState [0].EnemyDamage;
		else if (PlayerPrefs.GetInt ("DifficultyLevel") == 1)
			HealthFloat = GameManager.Instance.GameState [1].EnemyDamage;
		else if (PlayerPrefs.GetInt ("DifficultyLevel") == 2)
			HealthFloat = GameManager.Instance.GameState [2].EnemyDamage;
	
	}
	

}
