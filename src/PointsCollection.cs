/*
 * Holds the ordered objective points and the static progress state shared with PointCollision,
 * which is Index, the current Object and Brake. Awake resets all three for each level load.
 */
using UnityEngine;

public class PointsCollection : MonoBehaviour {

	public GameObject[] Points;

	public static GameObject Object = null;
	public static int Index;
	public static bool Brake = false;

	void Awake() {
		PlayerPrefs.SetString ("RestartLevelName", Application.loadedLevelName);
		Brake = false;
		Index = 0;
	}

	// Use this for initialization
	void Start () {
		Object = Points [0];
	}
	
	void OnTriggerEnter(Collider col) {
		print (col.gameObject.name);
	}

	void OnCollisionEnter(Collision col) {
		print (col.gameObject.name);
	}
}
