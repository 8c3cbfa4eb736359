/*
 * Loads a StartApp ad on start and, when Escape is released, quits unless
 * StartAppWrapper.onBackPressed returns true.
 */
using UnityEngine;
using StartApp;

public class StartAppBackPlugin : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		StartAppWrapper.loadAd();
	}

	void Update()
	{
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			if(StartAppWrapper.onBackPressed(gameObject.name) == false)
			{
				exit();
			}
		}
	}
	
	void exit()
	{
		Application.Quit();
	}
}
