/*
 * Each frame, hides this renderer while the target is behind the camera or inside the viewport,
 * and otherwise points it at the target from the screen centre.
 */
using UnityEngine;

public class ArrowTest : MonoBehaviour
{
	public GameObject goTarget;
	void Update()
	{	
		PositionArrow ();
	}
	void PositionArrow()
	{
		GetComponent<Renderer>().enabled = false;
		Vector3 pos = Camera.main.WorldToViewportPoint(goTarget.transform.position);
		if(pos.z < Camera.main.nearClipPlane)
			return;
		if(pos.x >= 0  && pos.x <= 1 && pos.y >= 0 && pos.y <= 1)
			return;
		GetComponent<Renderer>().enabled = true;
		pos.x -= 0.5f;
		pos.y -= 0.5f;
		pos.z = 0;
		// With the target at viewport (1.5, 0.5), the offset is (1, 0), the angle is π/2 and the z
		// rotation is -90. The arrow sits at (1, 0.5).
		float angle = Mathf.Atan2(pos.x,pos.y);
		transform.localEulerAngles = new Vector3(0,0,-angle*Mathf.Rad2Deg);
		pos.x = (0.5f * Mathf.Sin(angle)) + 0.5f;
		pos.y = (0.5f * Mathf.Cos(angle)) + 0.5f;
		pos.z = Camera.main.nearClipPlane + 0.01f;
		transform.position = Camera.main.ViewportToWorldPoint(pos);
	}
}
