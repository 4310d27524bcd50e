// Stand-in for Unity's physics and navigation: bodies without gravity or solver, sphere colliders, a straight-line agent.
using System;
using System.Linq;

namespace UnityEngine {

	public enum RigidbodyConstraints { None, FreezeRotation }

	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool isKinematic;
		public RigidbodyConstraints constraints;
		public Vector3 position { get { return transform.position; } }
		public void MovePosition(Vector3 position) { transform.position = position; }
		// src passes the body's own point, from which no push follows.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius) { }
	}

	// Every collider is a sphere of its radius around its object.
	public class Collider : Behaviour {
		public bool isTrigger;
		public float radius = 0.5f;
	}

	public class CapsuleCollider : Collider { }

	public class SphereCollider : Collider { }

	public class Collision {
		public Transform transform { get; internal set; }
	}

	public struct RaycastHit {
		public Transform transform;
		public Rigidbody rigidbody;
	}

	public static class Physics {
		// Every enabled collider that the sphere touches on the ray from origin along direction, up to maxDistance, nearest first.
		public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance) {
			Vector3 along = direction.normalized;
			return Engine.Live<Collider>()
				.Select(c => (collider: c, distance: Math.Min(maxDistance, Math.Max(0, Vector3.Dot(c.transform.position - origin, along)))))
				.Where(h => Vector3.Distance(origin + along * h.distance, h.collider.transform.position) <= radius + h.collider.radius)
				.OrderBy(h => h.distance)
				.Select(h => new RaycastHit { transform = h.collider.transform, rigidbody = h.collider.GetComponent<Rigidbody>() })
				.ToArray();
		}
	}

	// No mesh: the agent walks its object straight toward the destination.
	public class NavMeshAgent : Behaviour {
		public float speed;
		public bool updateRotation;
		Vector3 destination;
		public bool hasPath { get; private set; }
		public Vector3 nextPosition { get { return transform.position; } }

		public void SetDestination(Vector3 target) {
			destination = target;
			hasPath = true;
		}

		public void Stop() { hasPath = false; }

		internal void Step() {
			if (!hasPath)
				return;
			Vector3 way = destination - transform.position;
			float length = way.magnitude, stride = speed * Time.deltaTime;
			hasPath = length > stride;
			transform.position = hasPath ? transform.position + way * (stride / length) : destination;
		}
	}
}
