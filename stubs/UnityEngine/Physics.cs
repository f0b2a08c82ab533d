// Stand-in for the Unity engine's physics (plain stand-in): bodies move by their velocity and gravity each fixed step,
// colliders are axis-aligned boxes from their transforms, and triggers are sent for overlapping boxes.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
	public enum ForceMode2D { Force, Impulse }

	public class Rigidbody : Component
	{
		// Physics state is not copied by Instantiate: a clone's body starts at rest.
		[System.NonSerialized] public Vector3 velocity, angularVelocity;
		public float mass = 1f;
		public bool isKinematic, useGravity = true;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (isKinematic) return;
			// Velocity changes at once in this stub, unlike Unity, where an added force only takes
			// effect during the next physics step.
			velocity += mode == ForceMode.Force ? force * Time.fixedDeltaTime / mass : mode == ForceMode.Impulse ? force / mass
				: mode == ForceMode.Acceleration ? force * Time.fixedDeltaTime : force;
		}
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
		{
			if (isKinematic) return;
			// Torque is divided by mass here, unlike Unity, which uses the body's inertia tensor.
			angularVelocity += mode == ForceMode.Force ? torque * Time.fixedDeltaTime / mass : mode == ForceMode.Impulse ? torque / mass
				: mode == ForceMode.Acceleration ? torque * Time.fixedDeltaTime : torque;
		}
		public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { AddTorque(transform.rotation * torque, mode); }
		public void Sleep() { velocity = angularVelocity = Vector3.zero; }
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity, mass = 1f, gravityScale = 1f;
		public bool isKinematic;
		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
		{
			velocity += mode == ForceMode2D.Impulse ? force / mass : force * Time.fixedDeltaTime / mass;
		}
		public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
		{
			angularVelocity += (mode == ForceMode2D.Impulse ? torque / mass : torque * Time.fixedDeltaTime / mass) * Mathf.Rad2Deg;
		}
		public void Sleep() { velocity = Vector2.zero; angularVelocity = 0f; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public struct RaycastHit2D
	{
		public Vector2 point;
		public float distance;
		public Collider2D collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	/// <summary>A box of size (scaled by the transform) around center; isTrigger boxes send OnTriggerEnter/Stay.</summary>
	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public Vector3 center, size = Vector3.one;
		public Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, Abs(transform.lossyScale))); } }
		internal static Vector3 Abs(Vector3 v) { return new Vector3(Mathf.Abs(v.x), Mathf.Abs(v.y), Mathf.Abs(v.z)); }
		public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			float d;
			if (!enabled || !gameObject.activeInHierarchy || !bounds.IntersectRay(ray, out d) || d > maxDistance) return false;
			hit = new RaycastHit { collider = this, distance = d, point = ray.GetPoint(d) };
			return true;
		}
	}
	public class BoxCollider : Collider { }
	/// <summary>
	/// In this stub this collider is a box of the inherited size, not a sphere with a radius as in
	/// Unity.
	/// </summary>
	public class SphereCollider : Collider { }

	public class Collider2D : Component
	{
		public bool enabled = true, isTrigger;
		public Vector2 offset, size = Vector2.one;
		public Bounds bounds { get { return new Bounds(transform.TransformPoint(offset), Collider.Abs(Vector3.Scale(new Vector3(size.x, size.y, 0f), transform.lossyScale))); } }
	}
	public class BoxCollider2D : Collider2D { }
	/// <summary>
	/// In this stub this collider is a box of the inherited size, not a circle with a radius as in
	/// Unity.
	/// </summary>
	public class CircleCollider2D : Collider2D { }

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		static readonly HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

		internal static void Step(float dt)
		{
			foreach (var body in Object.FindObjectsOfType<Rigidbody>())
			{
				if (body.isKinematic) continue;
				if (body.useGravity) body.velocity += gravity * dt;
				body.transform.position += body.velocity * dt;
				if (body.angularVelocity.sqrMagnitude > 0f)
					body.transform.rotation = Quaternion.AngleAxis(body.angularVelocity.magnitude * Mathf.Rad2Deg * dt, body.angularVelocity) * body.transform.rotation;
			}
			foreach (var body in Object.FindObjectsOfType<Rigidbody2D>())
			{
				if (body.isKinematic) continue;
				body.velocity += Physics2D.gravity * body.gravityScale * dt;
				body.transform.position += (Vector3)(body.velocity * dt);
				body.transform.Rotate(0f, 0f, body.angularVelocity * dt);
			}
			var colliders = Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToList();
			var bounds = colliders.Select(c => c.bounds).ToList();
			var bodies = colliders.Select(c => c.GetComponentInParent<Rigidbody>()).ToList();
			var now = new HashSet<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = 0; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (i == j || !(a.isTrigger || b.isTrigger) || (bodies[i] == null && bodies[j] == null) || bodies[i] == bodies[j]) continue;
					if (!bounds[i].Intersects(bounds[j])) continue;
					var pair = new KeyValuePair<Collider, Collider>(a, b);
					now.Add(pair);
					// Only OnTriggerEnter and OnTriggerStay are sent; unlike Unity, no
					// OnTriggerExit is sent when a pair stops overlapping.
					a.SendMessage(touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter", b);
				}
			touching.Clear();
			touching.UnionWith(now);
		}
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0f, -9.81f);

		/// <summary>The 2D colliders whose boxes the ray passes through, nearest first.</summary>
		public static int GetRayIntersectionNonAlloc(Ray ray, RaycastHit2D[] results)
		{
			var hits = new List<RaycastHit2D>();
			foreach (var c in Object.FindObjectsOfType<Collider2D>())
			{
				if (!c.enabled) continue;
				var b = c.bounds;
				b.extents = new Vector3(b.extents.x, b.extents.y, Mathf.Max(b.extents.z, 1e-3f));
				float d;
				if (b.IntersectRay(ray, out d)) hits.Add(new RaycastHit2D { collider = c, distance = d, point = ray.GetPoint(d) });
			}
			int n = 0;
			foreach (var h in hits.OrderBy(h => h.distance)) { if (n >= results.Length) break; results[n++] = h; }
			return n;
		}
	}
}
