/*
 * Spawns an Arrow copy at this object's position and rotation on each RealeaseArrow call.
 */
using UnityEngine;

public class WeaponScript : MonoBehaviour {
	public GameObject Arrow;
	// Use this for initialization
	void Start () {
	
	}
	
	
public void RealeaseArrow(){

	Instantiate(Arrow,this.transform.position,this.transform.rotation);
	
	
}	
	
	
	
}
