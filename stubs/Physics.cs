// Stand-in for Unity's physics and navigation (UnityEngine): colliders as spheres, raycasts,
// trigger contacts and a NavMeshAgent that drives straight toward its destination.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Behaviour
	{
		public float radius = 0.5f;
		public bool isTrigger;
	}

	public class CapsuleCollider : Collider
	{
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform => collider.transform;
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) =>
			Raycast(ray.origin, ray.direction, out hitInfo, maxDistance);

		/// <summary>The nearest collider that the ray enters; one whose sphere holds the origin is passed over.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			direction = direction.normalized;
			bool found = false;
			foreach (Collider c in Engine.Live<Collider>())
			{
				Vector3 toCentre = c.transform.position - origin;
				float along = Vector3.Dot(toCentre, direction);
				float miss = Vector3.Dot(toCentre, toCentre) - along * along;
				if (toCentre.magnitude <= c.radius || along < 0 || miss > c.radius * c.radius)
					continue;
				float distance = along - (float)Math.Sqrt(c.radius * c.radius - miss);
				if (distance > maxDistance || (found && distance >= hitInfo.distance))
					continue;
				Vector3 point = origin + direction * distance;
				hitInfo = new RaycastHit { collider = c, point = point, distance = distance };
				found = true;
			}
			return found;
		}

		/// <summary>OnTriggerEnter on both objects' scripts the frame that two colliders, one a trigger, start to overlap.</summary>
		internal static void Triggers()
		{
			// Only OnTriggerEnter is sent here, with no OnTriggerStay or OnTriggerExit and no
			// Rigidbody needed on either object, unlike Unity.
			List<Collider> colliders = Engine.Live<Collider>();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if ((!a.isTrigger && !b.isTrigger) || Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius)
						continue;
					now.Add((a, b));
					if (touching.Contains((a, b)))
						continue;
					foreach (Component c in a.gameObject.components.ToList())
						Engine.Call(c, "OnTriggerEnter", b);
					foreach (Component c in b.gameObject.components.ToList())
						Engine.Call(c, "OnTriggerEnter", a);
				}
			touching = now;
		}
	}

	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		bool hasDestination;
		Vector3 target;

		public Vector3 destination
		{
			get => hasDestination ? target : transform.position;
			set { target = value; hasDestination = true; }
		}

		/// <summary>
		/// Each agent moves in a straight line at full speed and snaps onto the target once it is
		/// within one frame's step, with no path, acceleration or stopping distance, unlike Unity's
		/// agent, which follows a baked NavMesh path.
		/// </summary>
		internal static void MoveAll()
		{
			foreach (NavMeshAgent agent in Engine.Live<NavMeshAgent>())
			{
				if (!agent.hasDestination)
					continue;
				Vector3 way = agent.target - agent.transform.position;
				float step = agent.speed * Time.deltaTime;
				agent.transform.position = way.magnitude <= step ? agent.target : agent.transform.position + way.normalized * step;
			}
		}
	}
}
