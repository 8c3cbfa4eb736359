using UnityEngine;
using UnityEngine.UI;

public class RandomTextAtLoading : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Shows a new hint immediately, then every 2 seconds.
		InvokeRepeating ("RandomText", 0, 2);
	}

	void RandomText() {
		// The upper bound is exclusive for ints, so index is 0 to 4, one per hint.
		int index = Random.Range (0, 5);

		if (index == 0) {
			GetComponent<Text> ().text = "Hint : You can change difficulty level by going to setting.";
		} else if( index == 1){
			GetComponent<Text>().text = "Hint : Some time Head shoot is the only option.";
		} else if(index == 2) {
			GetComponent<Text>().text = "Hint : You can change control any time by going to setting.";
		} else if(index == 3) {
			GetComponent<Text>().text = "Hint : You can change aim sensitivity.";
		} else if(index == 4) {
			GetComponent<Text>().text = "Hint : Use Stealth attack to remain undetected by other enemies.";
		}
	}
}
