using UnityEngine;

public class TouchOnPlayerPicture : MonoBehaviour {
	public GameObject CameraOfPlayer;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		
		// While the portrait is held, the camera sits 10 units behind the player on z and keeps
		// its own height.
		if(Input.GetMouseButton(0)&&GetComponent<GUITexture>().HitTest(Input.mousePosition))
	{
		Vector3 temp=FieldOfView.PlayerAddress.transform.position;
		
		temp.y=CameraOfPlayer.transform.position.y;
		
		
		temp.z-=10;
		CameraOfPlayer.transform.position=temp;
	}
	}
}
