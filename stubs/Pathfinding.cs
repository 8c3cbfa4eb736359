// Stand-in for the A* Pathfinding Project: MineBotAI walks straight to its target (no path search),
// Seeker and FunnelModifier are bare components, and AstarPath records the graph updates asked of it.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
	public class MineBotAI : MonoBehaviour
	{
		public Transform target;
		public bool canMove = true;
		public float speed = 3;

		/// <summary>Faces the target and walks to it, through a CharacterController when there is one.</summary>
		void Update()
		{
			if (!canMove || target == null) return;
			Vector3 to = target.position - transform.position;
			to.y = 0;
			if (to.sqrMagnitude < 1e-6f) return;
			transform.rotation = Quaternion.LookRotation(to);
			Vector3 step = Vector3.MoveTowards(Vector3.zero, to, speed * Time.deltaTime);
			CharacterController controller = GetComponent<CharacterController>();
			if (controller != null) controller.Move(step);
			else transform.position += step;
		}
	}

	public class Seeker : MonoBehaviour { }

	public class FunnelModifier : MonoBehaviour { }

	public class GraphUpdateObject
	{
		public Bounds bounds;
		public GraphUpdateObject(Bounds bounds) { this.bounds = bounds; }
	}
}

public class AstarPath : MonoBehaviour
{
	public static AstarPath active;
	public readonly List<Bounds> UpdatedBounds = new List<Bounds>();
	void Awake() { active = this; }
	public void UpdateGraphs(Pathfinding.GraphUpdateObject update) => UpdatedBounds.Add(update.bounds);
}
