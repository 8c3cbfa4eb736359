// Stand-in for Unity's physics queries (UnityEngine: Physics, Collider, BoxCollider, SphereCollider,
// CharacterController, Rigidbody, RaycastHit, LayerMask, Collision, ControllerColliderHit). Shapes
// are world-aligned boxes and spheres; nothing falls or pushes: there are rays, overlaps and triggers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
		internal virtual bool Contains(Vector3 point) => bounds.Contains(point);
		internal virtual bool Intersect(Ray ray, out float distance) => bounds.IntersectRay(ray, out distance);
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		/// <summary>
		/// The box is world-aligned and ignores the transform's rotation and scale, while Unity's
		/// bounds enclose the rotated, scaled box.
		/// </summary>
		public override Bounds bounds => new Bounds(transform.TransformPoint(center), size);
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public override Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.one * radius * 2);
		/// <summary>
		/// The radius is not scaled by the transform, unlike Unity.
		/// </summary>
		internal override bool Contains(Vector3 point) => Vector3.Distance(point, bounds.center) <= radius;

		internal override bool Intersect(Ray ray, out float distance)
		{
			Vector3 m = ray.origin - bounds.center;
			float b = Vector3.Dot(m, ray.direction), c = m.sqrMagnitude - radius * radius, disc = b * b - c;
			distance = disc < 0 ? 0 : Math.Max(0, -b - (float)Math.Sqrt(disc));
			return disc >= 0 && -b + Math.Sqrt(disc) >= 0;
		}
	}

	/// <summary>Moves by Move and tells its object's scripts what it touches after the move.</summary>
	public class CharacterController : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2;
		public override Bounds bounds => new Bounds(transform.TransformPoint(center), new Vector3(radius * 2, height, radius * 2));

		public void Move(Vector3 motion)
		{
			// The move is never blocked: the object passes through colliders, and a hit is sent
			// for each non-trigger collider it overlaps afterwards, whereas Unity stops the
			// controller at them.
			transform.position += motion;
			foreach (Collider other in Physics.Colliders(Physics.AllLayers).Where(o => !o.isTrigger && o.gameObject != gameObject).ToList())
			{
				if (other.bounds.Intersects(bounds))
					Engine.SendMessage(gameObject, "OnControllerColliderHit", new ControllerColliderHit { collider = other });
			}
		}
	}

	public class Rigidbody : Component { }

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform => collider.transform;
	}

	public class ControllerColliderHit
	{
		public Collider collider;
		public GameObject gameObject => collider.gameObject;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int value) => new LayerMask { value = value };
	}

	public static class Physics
	{
		public const int AllLayers = ~0;
		/// <summary>Every layer but 2, Ignore Raycast.</summary>
		public const int DefaultRaycastLayers = ~(1 << 2);
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static IEnumerable<Collider> Colliders(int layerMask) =>
			Engine.objects.Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0)
				.SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled);

		/// <summary>The nearest collider along the ray, triggers included; a ray ignores the collider
		/// it starts in.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			Ray ray = new Ray(origin, direction);
			hitInfo = new RaycastHit { distance = float.PositiveInfinity };
			foreach (Collider c in Colliders(layerMask))
			{
				if (!c.Contains(origin) && c.Intersect(ray, out float d) && d <= maxDistance && d < hitInfo.distance)
					hitInfo = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) };
			}
			return hitInfo.collider != null;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) =>
			Raycast(origin, direction, out RaycastHit hit, maxDistance, layerMask);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) =>
			Raycast(ray.origin, ray.direction, out hitInfo, maxDistance);

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers) =>
			Colliders(layerMask).Where(c => Vector3.Distance(c.bounds.ClosestPoint(position), position) <= radius).ToArray();

		/// <summary>OnTriggerEnter and OnTriggerExit to both sides of each pair that starts or stops
		/// overlapping, where one side is a trigger.</summary>
		internal static void UpdateTriggers()
		{
			List<Collider> all = Colliders(AllLayers).ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
					if ((all[i].isTrigger || all[j].isTrigger) && all[i].gameObject != all[j].gameObject && all[i].bounds.Intersects(all[j].bounds))
						now.Add((all[i], all[j]));
			foreach (var (a, b) in now.Where(p => !touching.Contains(p)).ToList()) Tell(a, b, "OnTriggerEnter");
			foreach (var (a, b) in touching.Where(p => !now.Contains(p) && p.Item1 && p.Item2).ToList()) Tell(a, b, "OnTriggerExit");
			touching = now;
		}

		static void Tell(Collider a, Collider b, string message)
		{
			Engine.SendMessage(a.gameObject, message, b);
			Engine.SendMessage(b.gameObject, message, a);
		}

		internal static void Reset() => touching.Clear();
	}
}
