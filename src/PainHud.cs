/*
 * Turns toward targetTransform with no roll. On the first frame a target is set, it shows its
 * child renderers for one second by changing their material colour alpha.
 */
using UnityEngine;

public class PainHud : MonoBehaviour {
	public static PainHud Instance;
	public Transform targetTransform;
	Vector3 Temp;
	public GameObject[] Child;

	private float speed=15.0f;
	public bool OnlyOnce = true;

  	void Start () {
		Instance = this;

		for (int i = 0; i < Child.Length; i++) {
			Child [i].GetComponent<Renderer> ().material.color = new Color (0,0,0,0);
		}
	}
	
	// Update is called once per frame
	void Update () {

	if(targetTransform){
			

			Vector3 to_target = (targetTransform.transform.position - transform.position);


				// maxRadiansDelta grows with frame time, so the turn is capped at 15 radians per
				// second.
				float step = speed * Time.deltaTime;

		Vector3 newDir = Vector3.RotateTowards(transform.forward, to_target, step, 0.0f);
		Debug.DrawRay(transform.position, newDir, Color.red);
		transform.rotation = Quaternion.LookRotation(newDir);


		var angles = transform.eulerAngles;
		angles.z = 0;
		transform.eulerAngles = angles;
				if (OnlyOnce) {
			Visible ();
			Invoke ("InVisible", 1f);
			OnlyOnce = false;
		}
	}
}

	void Visible(){

		for (int i = 0; i < Child.Length; i++) {
			Child [i].GetComponent<Renderer> ().material.color = new Color (0,0,0,255);
		}

	}
	void InVisible(){

		// Skips hiding if OnlyOnce was set back to true before the delayed call runs.
		if (OnlyOnce == false) {
			for (int i = 0; i < Child.Length; i++) {
				Child [i].GetComponent<Renderer> ().material.color = new Color (0, 0, 0, 0);
			}
		}

	}
}
