/*
 * Drives a stage-select screen: Start reads the saved WhichLevel progress and gives each stage
 * button its own texture or the shared LookTexture, and Update loads a stage's scene when a held
 * mouse button is over an unlocked button. LookTexture also serves as the locked marker.
 */
using UnityEngine;

public class StagesEnables : MonoBehaviour {
	
	public Transform[] StagesObjects;
	
	public Texture LookTexture;
	public Texture[] StageTexture;
	
	string SceneName;
	
	public GameObject Loading;
	
	void Awake () {
		
		PlayerPrefs.SetInt("Menu", 1);
	
		if(Loading!=null)
			Loading.SetActive(false);
		
	
	}
	
	void Start () {
		
		if(Loading!=null)
			Loading.SetActive(false);
		
		// PlayerPrefs.GetInt gives 0 when WhichLevel was never saved, so fresh progress and -1
		// both unlock only stage 0. The else branch alone would unlock nothing for -1.
		if(PlayerPrefs.GetInt("WhichLevel")==0||PlayerPrefs.GetInt("WhichLevel")==-1){
		PlayerPrefs.SetInt("Menu", 1);	
		for(int i=0;i<StagesObjects.Length;i++){
			
			if(i<=0){
			StagesObjects[i].gameObject.GetComponent<GUITexture>().texture=StageTexture[i];
				
			}
			else{
			StagesObjects[i].gameObject.GetComponent<GUITexture>().texture=LookTexture;	
			}
		}
	}
	else{
		PlayerPrefs.SetInt("Menu", 1);	
	
		for(int i=0;i<StagesObjects.Length;i++){
			
			// Stages 0 through WhichLevel inclusive unlock. For WhichLevel 2, buttons 0, 1 and 2
			// get StageTexture[0..2] and the rest get LookTexture, so StageTexture needs an entry
			// for each unlocked index.
			if(i<=PlayerPrefs.GetInt("WhichLevel")){
			StagesObjects[i].gameObject.GetComponent<GUITexture>().texture=StageTexture[i];
				
			}
			else{
			StagesObjects[i].gameObject.GetComponent<GUITexture>().texture=LookTexture;	
			}
		}
		
		
	}
	
	}
	
	// Update is called once per frame
	void Update () {
		
		// GetMouseButton is true while the button is held, so this fires on every frame the button
		// is down over the stage. A button still showing LookTexture is locked and ignored.
		if(Input.GetMouseButton(0)&&StagesObjects[0].GetComponent<GUITexture>().HitTest(Input.mousePosition)&& StagesObjects[0].GetComponent<GUITexture>().texture!=LookTexture){
			
			if(Loading!=null)
				Loading.SetActive(true);
			
			Application.LoadLevel("Level-1");
			
			ChangeOpacity(StagesObjects[0]);
		}
		
		if(Input.GetMouseButton(0)&&StagesObjects[1].GetComponent<GUITexture>().HitTest(Input.mousePosition) && StagesObjects[1].GetComponent<GUITexture>().texture!=LookTexture){
			if(Loading!=null)
				Loading.SetActive(true);
			
			Application.LoadLevel("Level-2");
			ChangeOpacity(StagesObjects[1]);
		}
		if(Input.GetMouseButton(0)&&StagesObjects[2].GetComponent<GUITexture>().HitTest(Input.mousePosition) && StagesObjects[2].GetComponent<GUITexture>().texture!=LookTexture){
			if(Loading!=null)
				Loading.SetActive(true);
			Application.LoadLevel("Level-3");
			ChangeOpacity(StagesObjects[2]);
		}
		if(Input.GetMouseButton(0)&&StagesObjects[3].GetComponent<GUITexture>().HitTest(Input.mousePosition) && StagesObjects[3].GetComponent<GUITexture>().texture!=LookTexture){
			if(Loading!=null)
				Loading.SetActive(true);
			Application.LoadLevel("Level-4");
			ChangeOpacity(StagesObjects[3]);
		}
		if(Input.GetMouseButton(0)&&StagesObjects[4].GetComponent<GUITexture>().HitTest(Input.mousePosition) && StagesObjects[4].GetComponent<GUITexture>().texture!=LookTexture){
			if(Loading!=null)
				Loading.SetActive(true);
			Application.LoadLevel("Level-5");
			ChangeOpacity(StagesObjects[4]);
		}

		
		if(Input.GetMouseButton(0)&&StagesObjects[5].GetComponent<GUITexture>().HitTest(Input.mousePosition) && StagesObjects[5].GetComponent<GUITexture>().texture!=LookTexture){
			if(Loading!=null)
				Loading.SetActive(true);
			Application.LoadLevel("Level-6");
			ChangeOpacity(StagesObjects[5]);
		}
		
	
	
}

/// <summary>
/// Dims the pressed button by dropping its GUITexture alpha to 0.4 and keeping its RGB.
/// </summary>
void ChangeOpacity(Transform Obj){
		
		Color TempColor=Obj.GetComponent<GUITexture>().color;
		TempColor.a=0.4f;
		Obj.GetComponent<GUITexture>().color=TempColor;
		
		
		
		
	}

	
	
}
