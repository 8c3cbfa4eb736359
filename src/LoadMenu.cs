/*
 * Keeps the time scale at 1 every frame and starts loading MainMenu asynchronously four seconds
 * after Start.
 */
using UnityEngine;

public class LoadMenu : MonoBehaviour {

	void Start()
	{
		Invoke("LoadMenuScene",4);
	}
	void Update()
	{
		Time.timeScale = 1f;
	}

	void LoadMenuScene()
	{
		Application.LoadLevelAsync("MainMenu");
	}
}
