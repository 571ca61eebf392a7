// Stand-in for Unity's physics (UnityEngine): rigidbodies that move by velocity and gravity, and
// box triggers aligned with the axes. No collision response: only trigger messages, as the game's
// scripts use. Not Unity's code: written from what the scripts call.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool useGravity = true;
		public bool isKinematic;
		public float mass = 1f;
		internal Vector3? movedTo;

		/// <summary>The body is moved there at the next fixed step.</summary>
		public void MovePosition (Vector3 position)
		{
			movedTo = position;
		}

		/// <summary>
		/// A push away from a point set upwardsModifier below the explosion, weaker with distance and
		/// none past the radius, applied as a force over the fixed step.
		/// </summary>
		public void AddExplosionForce (float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
		{
			Vector3 from = explosionPosition - Vector3.up * upwardsModifier;
			Vector3 direction = transform.position - from;
			float distance = direction.magnitude;
			if (explosionRadius > 0f && distance > explosionRadius) {
				return;
			}
			float falloff = explosionRadius > 0f ? 1f - distance / explosionRadius : 1f;
			velocity += direction.normalized * (explosionForce * falloff / mass * Time.fixedDeltaTime);
		}
	}

	public class Collider : Component
	{
		static int count;
		internal readonly int id = ++count;
		public bool isTrigger;
		public bool enabled = true;

		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody> (); } }

		internal virtual bool Bounds (out Vector3 min, out Vector3 max)
		{
			min = max = transform.position;
			return false;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		/// <summary>The world box around the collider's eight corners.</summary>
		internal override bool Bounds (out Vector3 min, out Vector3 max)
		{
			min = new Vector3 (float.MaxValue, float.MaxValue, float.MaxValue);
			max = -min;
			for (int i = 0; i < 8; i++) {
				Vector3 corner = center + Vector3.Scale (size * 0.5f, new Vector3 ((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
				Vector3 p = transform.TransformPoint (corner);
				min = new Vector3 (System.Math.Min (min.x, p.x), System.Math.Min (min.y, p.y), System.Math.Min (min.z, p.z));
				max = new Vector3 (System.Math.Max (max.x, p.x), System.Math.Max (max.y, p.y), System.Math.Max (max.z, p.z));
			}
			return true;
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3 (0f, -9.81f, 0f);
		static List<(Collider, Collider)> touching = new List<(Collider, Collider)> ();

		internal static void Clear ()
		{
			touching.Clear ();
		}

		/// <summary>
		/// One fixed step: bodies move, then each pair of overlapping colliders of which one is a
		/// trigger and one has a Rigidbody gets OnTriggerEnter, Stay or Exit on both objects.
		/// </summary>
		internal static void Step (float dt)
		{
			List<GameObject> running = Scene.AllObjects ().Where (g => g.running).ToList ();
			foreach (Rigidbody rb in running.SelectMany (g => g.GetComponents<Rigidbody> ())) {
				if (rb.movedTo.HasValue) {
					rb.transform.position = rb.movedTo.Value;
					rb.movedTo = null;
				}
				if (!rb.isKinematic) {
					if (rb.useGravity) {
						rb.velocity += gravity * dt;
					}
					rb.transform.position += rb.velocity * dt;
				}
			}
			var colliders = new List<(Collider c, Rigidbody rb, Vector3 min, Vector3 max)> ();
			foreach (Collider c in running.SelectMany (g => g.GetComponents<Collider> ())) {
				Vector3 min, max;
				if (c.enabled && c.Bounds (out min, out max)) {
					colliders.Add ((c, c.attachedRigidbody, min, max));
				}
			}
			List<(Collider, Collider)> now = new List<(Collider, Collider)> ();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					var a = colliders [i];
					var b = colliders [j];
					if ((a.c.isTrigger || b.c.isTrigger) && (a.rb != null || b.rb != null) && a.rb != b.rb
					    && a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y && a.min.z < b.max.z && b.min.z < a.max.z) {
						now.Add (a.c.id < b.c.id ? (a.c, b.c) : (b.c, a.c));
					}
				}
			}
			HashSet<(Collider, Collider)> before = new HashSet<(Collider, Collider)> (touching);
			HashSet<(Collider, Collider)> after = new HashSet<(Collider, Collider)> (now);
			foreach (var pair in now) {
				Raise (pair, before.Contains (pair) ? "OnTriggerStay" : "OnTriggerEnter");
			}
			foreach (var pair in touching.Where (p => !after.Contains (p) && Live (p.Item1) && Live (p.Item2))) {
				Raise (pair, "OnTriggerExit");
			}
			touching = now;
		}

		static bool Live (Collider c)
		{
			return c.enabled && c.gameObject.running;
		}

		static void Raise ((Collider, Collider) pair, string message)
		{
			foreach (var (self, other) in new[] { (pair.Item1, pair.Item2), (pair.Item2, pair.Item1) }) {
				if (self.gameObject.running) {
					foreach (MonoBehaviour b in self.gameObject.GetComponents<MonoBehaviour> ()) {
						Messages.Send (b, message, other);
					}
				}
			}
		}
	}
}
