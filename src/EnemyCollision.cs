/*
 * When this character controller hits an object on layer 9, it refreshes the A* graph inside its
 * own collider bounds, at most once every five seconds.
 */
using UnityEngine;
using Pathfinding;

public class EnemyCollision : MonoBehaviour
{

	private bool UpdateGraph = true;

	void OnControllerColliderHit(ControllerColliderHit hit) {
	
		if (hit.gameObject.layer == 9 && UpdateGraph) {
			Bounds b = transform.GetComponent<Collider>().bounds;
			GraphUpdateObject guo = new GraphUpdateObject(b);
			AstarPath.active.UpdateGraphs(guo);
			UpdateGraph = false;
			Invoke ("UpdateGraphFunc",5);
		}
	}

	void UpdateGraphFunc () {
		UpdateGraph = true;
	}

}
