/*
 * Counts Enemy-tagged objects in Awake into the public static HowManyEnemies and shows the count
 * every frame. Once the count falls to zero or below, it plays the victory sound after 1 s and
 * loads LevelComplete 1.5 s later.
 */
using UnityEngine;

public class Victory : MonoBehaviour {
	
	public static int HowManyEnemies;
	bool VictorySound=true;
	void Awake(){
	
	HowManyEnemies=0;
	
	GameObject[] Enemies=GameObject.FindGameObjectsWithTag("Enemy");
	
	for(int i=0;i<Enemies.Length;i++){
	
	print(Enemies[i].gameObject.name);
	
	HowManyEnemies++;
		
	}
	
	transform.GetComponent<GUIText>().text="Enemies Left: "+HowManyEnemies;
	
	VictorySound=true;
		Time.timeScale=1.0f;
		
		PlayerPrefs.SetString("RestartLevelName", Application.loadedLevelName);
	}
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		transform.GetComponent<GUIText>().text="Enemies Left: "+HowManyEnemies;
	
		// Clearing VictorySound makes this fire only once.
		if(HowManyEnemies<=0&&VictorySound){
			
			
		Invoke("VictorySoundEffect",1.0f);
			VictorySound=false;
		
		}
	
	}
	
	
	void VictorySoundEffect(){
		
	SoundEffectsHelper.Instance.VictorySound();	
		
		
	Invoke("QuitGame",1.5f);
	}	
	
	
	void QuitGame(){
	
	
	Application.LoadLevel("LevelComplete");
	}
}
