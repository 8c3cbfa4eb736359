/*
 * Loops the object through the child transforms of PathFolder while Movement is set.
 * GetComponentsInChildren includes PathFolder itself at index 0, so the route uses indices 1 and
 * up and wraps back to 1. Each frame the object steps toward the current point at speed units per
 * second.
 */
using UnityEngine;

public class PathFollow : MonoBehaviour {

	public	Transform PathFolder;

	Transform[] path;

	public	float speed = 5;

	public	float reachDist = 1;

	public	int currentPoint = 1;

	public	bool SlerpMovement;

	public	bool LookAtMovement;

	public	bool Movement;

	void Awake()
	{
		if(PathFolder != null)
		{
			path = PathFolder.GetComponentsInChildren<Transform>();

			currentPoint = 1;
		}
		else
		{
			PathFolder = null;
		}

		if(!Movement && GetComponentInChildren<Animation>() != null)
		{
			GetComponentInChildren<Animation>().Play("idle");
		}
	}
	void Update () {

		if(PathFolder != null && Movement)
		{
			// Distance is measured before this frame's step, so the point advances on the frame
			// after the object arrives within reachDist.
			float dist = Vector3.Distance(path[currentPoint].transform.position, transform.position);
	
			transform.position = Vector3.MoveTowards(transform.position, path[currentPoint].transform.position, Time.deltaTime * speed);
			
			if(LookAtMovement)
			{
				transform.LookAt(path[currentPoint].transform.position);
			}
			else
			{
				Vector3 Direct = path[currentPoint].transform.position - transform.position;
				
				Quaternion Rot = Quaternion.LookRotation(Direct);
				
				// The slerp factor is speed × deltaTime; e.g. speed 5 at 60 fps turns about 8% of
				// the remaining angle each frame.
				transform.rotation = Quaternion.Slerp(transform.rotation, Rot, speed * Time.deltaTime);
			}
			if(GetComponentInChildren<Animation>() != null)
			{
				GetComponentInChildren<Animation>().Play("mixamo.com");
			}

						if (dist <= reachDist) 
			{

						
				currentPoint++;
			}
			
			// With only PathFolder and one child, path.Length is 2 and the index stays at 1.
			if (currentPoint >= path.Length) 
			{

							
				currentPoint = 1;
			}
		}
	}


	/// <summary>
	/// path is filled only in Awake, so these waypoint spheres of radius reachDist appear once the
	/// object has been awakened.
	/// </summary>
	void OnDrawGizmos() {

		if (path != null) 
		{

			for (int i = 1; i < path.Length; i++) 
			{
				if (path[i] != null) 
				{


					Gizmos.DrawSphere (path[i].position, reachDist);
				}
			}
		}
	}
	
}
