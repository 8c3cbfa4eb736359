/*
 * Moves a selection marker to whatever the player clicks on desktop or double taps on handheld,
 * using a main-camera ray of up to 100 units. A hit tagged Enemy or KillThisEnemy turns the marker
 * red, parents it to that object, enables its animator, retags the object KillThisEnemy and sets
 * the public static selection fields. Any other hit turns the marker green and yellow and drops it
 * onto the hit point. Each press also starts a scale pulse.
 */
using UnityEngine;
using System.Collections;

public class TargetPositionAccordintToMous : MonoBehaviour {
	
	public static bool EnemyIsSelectedToKill;
	Vector3 pos;
	public static Transform Target;
	
	public static GameObject TargetWhichIsSelected_ByPlayer;
	
	bool ForTesting;
	GameObject EnemyObj;
	
 
    Vector3[] path;

    
    

    public static bool Computer=true;
  
	
	
	bool Sound_Toggle=true;
	
	
	void Start () {
		
		// Target is this marker. The Animator lookups and the static ChangeMaterial reach the
		// marker through it, so ChangeMaterial needs Start to have run.
		Target=this.transform;
		
		
		// Computer starts true, so device types other than Desktop and Handheld keep mouse input.
		if(SystemInfo.deviceType==DeviceType.Desktop)
		{
			Computer=true;
		}
		else if(SystemInfo.deviceType==DeviceType.Handheld)
		{
			Computer=false;
		}	
		
		
		
		
		
	}
	void Update () {
		
		
	
		if(Computer==true)
		{
			 
		if (Input.GetMouseButtonDown(0))
        {
			transform.rotation=Quaternion.identity;
              Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
           StartCoroutine(ScallingAnimation());
          RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 100))
            {
                // The marker is pinned at y 0.01, just above the ground plane, whatever height the
                // ray hit.
                pos = new Vector3(hit.point.x, 0.01f, hit.point.z);
				// KillThisEnemy is accepted too, so clicking an enemy that is already chosen
				// selects it again.
				if(hit.transform.gameObject.tag=="Enemy"||hit.transform.gameObject.tag=="KillThisEnemy")
				{
					
					TargetWhichIsSelected_ByPlayer=hit.transform.gameObject;
					GetComponentInChildren<SpriteRenderer>().color=Color.red;
					SoundEffectsHelper.Instance.PlayerAttackSounds();
					GetComponent<Renderer>().material.color=Color.red;
					EnemyIsSelectedToKill=true;
					
					// Snapping to the enemy and then parenting to it makes the marker follow that
					// enemy as it moves.
					this.gameObject.transform.position=hit.transform.position;
					this.gameObject.transform.parent=hit.transform;
					ForTesting=true;
					
					EnemyObj=hit.transform.gameObject;
					Target.GetComponentInChildren<Animator>().enabled=true;
					 
					 hit.transform.gameObject.tag="KillThisEnemy";
				}
				
				
				else
				{
					GetComponentInChildren<SpriteRenderer>().color=Color.green;
					Target.GetComponentInChildren<Animator>().enabled=false;
					this.gameObject.transform.parent=null;
					EnemyIsSelectedToKill=false;
					
				
					GetComponent<Renderer>().material.color=Color.yellow;
					
					this.transform.position = pos;
					
					Invoke("SoundOfPlayer",0.1f);
					
				}
           
         
            }
        }
		}
		
		//For Mobile
		
		
		else{
		print("Mobile");
      foreach(Touch touch in Input.touches)
			{
				
				// Only the second tap of a double tap selects anything, once, where it lands.
				if(touch.tapCount==2 && touch.phase==TouchPhase.Began){
					
						transform.rotation=Quaternion.identity;
              Ray ray = Camera.main.ScreenPointToRay(touch.position);
             StartCoroutine(ScallingAnimation());
          RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 100))
            {
                pos = new Vector3(hit.point.x, 0.01f, hit.point.z);
				if(hit.transform.gameObject.tag=="Enemy"||hit.transform.gameObject.tag=="KillThisEnemy")
				{
				
					TargetWhichIsSelected_ByPlayer=hit.transform.gameObject;
					GetComponentInChildren<SpriteRenderer>().color=Color.red;
					// Sound_Toggle limits sounds to about one per second. After a tap at 0 s plays
					// a sound, a tap at 0.5 s is silent, and SoundToggle_Effect reopens the flag
					// at 1 s. The enemy and ground branches share this flag.
					if(Sound_Toggle)
						{
							SoundEffectsHelper.Instance.PlayerAttackSounds();
						}
						Sound_Toggle=false;
					Invoke("SoundToggle_Effect",1.0f);
					
					
					GetComponent<Renderer>().material.color=Color.red;
					EnemyIsSelectedToKill=true;
					
					this.gameObject.transform.position=hit.transform.position;
					this.gameObject.transform.parent=hit.transform;
					ForTesting=true;
					
					EnemyObj=hit.transform.gameObject;
					Target.GetComponentInChildren<Animator>().enabled=true;
					 
					 hit.transform.gameObject.tag="KillThisEnemy";
					print("Kill the Enemy");
				}
				
				
				else
				{
					GetComponentInChildren<SpriteRenderer>().color=Color.green;
					Target.GetComponentInChildren<Animator>().enabled=false;
					
					
					this.gameObject.transform.parent=null;
					EnemyIsSelectedToKill=false;
				
				
					GetComponent<Renderer>().material.color=Color.yellow;
					
					this.transform.position = pos;
					
					
					if(Sound_Toggle)
						{
							Invoke("SoundOfPlayer",0.1f);
						}
						Sound_Toggle=false;
					Invoke("SoundToggle_Effect",1.0f);
			
				
				}
           
         
            }
					
					
				}
		
				 
			}
		
		}
		
		
		}
	
	
	
	/// <summary>
	/// Static, so callers without a reference can reset the marker to yellow. It needs Target to
	/// have been set by Start.
	/// </summary>
	public static void ChangeMaterial(){
	Target.GetComponent<Renderer>().material.color=Color.yellow;
	}
	
	void SoundToggle_Effect(){
	Sound_Toggle=true;
	}
	
	
	void SoundOfPlayer(){
	
}
	
	
	
	/// <summary>
	/// Pulses the marker twice, growing until x passes 0.8 and then shrinking until it drops below
	/// 0.5. Each frame adds 0.05*deltaTime*30, which is 1.5 units per second, so at 30 fps the step
	/// is 0.05 and going from 0.5 to 0.8 takes about six frames.
	/// </summary>
	System.Collections.IEnumerator ScallingAnimation(){
	
	Vector3 TempScalling=transform.localScale;
	
	//Enlarge it
	
	while(TempScalling.x<=0.8f){
	TempScalling.x+=(0.05f)*Time.deltaTime*30;
	TempScalling.y+=(0.05f)*Time.deltaTime*30;
	TempScalling.z+=(0.05f)*Time.deltaTime*30;
	
	transform.localScale=TempScalling;
	
	yield return 0;
		
	}

	
	//Shorten it
	
	while(TempScalling.x>=0.5f){
	TempScalling.x-=(0.05f)*Time.deltaTime*30;
	TempScalling.y-=(0.05f)*Time.deltaTime*30;
	TempScalling.z-=(0.05f)*Time.deltaTime*30;
	
	transform.localScale=TempScalling;
	
	yield return 0;
		
	}
	
	//Enlarge it
	
	while(TempScalling.x<=0.8f){
	TempScalling.x+=(0.05f)*Time.deltaTime*30;
	TempScalling.y+=(0.05f)*Time.deltaTime*30;
	TempScalling.z+=(0.05f)*Time.deltaTime*30;
	
	transform.localScale=TempScalling;
	
	yield return 0;
		
	}

	
	//Shorten it
	
	while(TempScalling.x>=0.5f){
	TempScalling.x-=(0.05f)*Time.deltaTime*30;
	TempScalling.y-=(0.05f)*Time.deltaTime*30;
	TempScalling.z-=(0.05f)*Time.deltaTime*30;
	
	transform.localScale=TempScalling;
	
	yield return 0;
		
	}
	}
	
	}
