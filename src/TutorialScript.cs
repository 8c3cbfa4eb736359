using UnityEngine;

public class TutorialScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		// Any click anywhere hides the tutorial, and it then stops updating.
		if(Input.GetMouseButtonDown(0)){
		gameObject.SetActive(false);
		
		
		}
	}
}
