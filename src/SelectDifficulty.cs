/*
 * Stores difficulty 0, 1 or 2 at start. Easy wins over Medium and Medium over Hard; if none is
 * set, the value is left unchanged.
 */
using UnityEngine;

public class SelectDifficulty : MonoBehaviour {
	public bool Easy;
	public bool Medium;
	public bool Hard;
	// Use this for initialization
	void Start () {
		if (Easy) {
			PlayerPrefs.SetInt("DifficultyLevel", 0);
		} else if (Medium) {
			PlayerPrefs.SetInt("DifficultyLevel", 1);
		} else if (Hard) {
			PlayerPrefs.SetInt("DifficultyLevel", 2);
		}
	}
}
