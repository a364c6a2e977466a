// Stand-in of the Unity engine: box colliders, raycasts, overlaps, rigidbodies, character controllers and agents.
// No physics engine: bodies fall, land on what is under them, and overlapping boxes send their callbacks.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		internal abstract Vector3 LocalCenter { get; }
		internal abstract Vector3 LocalSize { get; }

		public Bounds bounds {
			get {
				Vector3 e = Vector3.Scale(LocalSize, transform.lossyScale) / 2;
				Quaternion r = transform.rotation;
				Vector3 ext = Vector3.zero;
				for (int i = 0; i < 3; i++)
				{
					Vector3 axis = Vector3.zero; axis[i] = 1;
					Vector3 d = r * axis;
					ext += new Vector3(Math.Abs(d.x), Math.Abs(d.y), Math.Abs(d.z)) * Math.Abs(e[i]);
				}
				return new Bounds { center = transform.position + r * Vector3.Scale(LocalCenter, transform.lossyScale), extents = ext };
			}
		}

		// Distance along the ray to the box, or -1; a ray that starts inside does not hit it.
		internal float Hit(Ray ray)
		{
			Quaternion inv = Quaternion.Inverse(transform.rotation);
			Vector3 s = transform.lossyScale;
			Vector3 o = inv * (ray.origin - transform.position);
			Vector3 d = inv * ray.direction;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float lo = (LocalCenter[i] - LocalSize[i] / 2) * s[i], hi = (LocalCenter[i] + LocalSize[i] / 2) * s[i];
				if (lo > hi) { float t = lo; lo = hi; hi = t; }
				if (Math.Abs(d[i]) < 1e-9f) { if (o[i] < lo || o[i] > hi) return -1; continue; }
				float t1 = (lo - o[i]) / d[i], t2 = (hi - o[i]) / d[i];
				tmin = Math.Max(tmin, Math.Min(t1, t2));
				tmax = Math.Min(tmax, Math.Max(t1, t2));
			}
			return tmin <= tmax && tmin >= 0 ? tmin : -1;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalSize { get { return size; } }
	}

	public class CharacterController : Collider
	{
		public Vector3 center;
		public float height = 2, radius = 0.5f;
		internal Vector3 velocity;
		public bool isGrounded { get; private set; }
		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalSize { get { return new Vector3(radius * 2, height, radius * 2); } }

		/// <summary>
		/// This moves the full motion through walls and only snaps down onto ground, and its shape
		/// is a box. Unity's Move stops and slides along colliders, returns CollisionFlags and uses
		/// a capsule.
		/// </summary>
		public void Move(Vector3 motion)
		{
			float bottom = bounds.min.y;
			transform.position += motion;
			velocity = motion / Time.deltaTime;
			isGrounded = Physics.Land(this, bottom);
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		internal Vector3 impact;
		/// <summary>
		/// Mass is ignored, as if every body weighed 1, unlike Unity's default force mode, which
		/// divides by mass.
		/// </summary>
		public void AddForce(Vector3 force) { velocity += force * Time.fixedDeltaTime; }
	}

	public class Collision
	{
		public GameObject gameObject;
		public Vector3 relativeVelocity;
		public Transform transform { get { return gameObject.transform; } }
	}

	/// <summary>
	/// The agent walks a straight line to the destination at a fixed speed, with no path, unlike
	/// Unity, which steers along a NavMesh path.
	/// </summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public float stoppingDistance;
		Vector3 target;
		bool hasTarget;
		public Vector3 destination { get { return hasTarget ? target : transform.position; } set { target = value; hasTarget = true; } }
	}

	public static class Physics
	{
		/// <summary>
		/// Gravity is a float constant here, while Unity's Physics.gravity is a settable Vector3.
		/// </summary>
		public const float gravity = 9.81f;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Clear() { touching.Clear(); }

		static IEnumerable<Collider> Colliders()
		{
			return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed);
		}

		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = new RaycastHit { distance = float.PositiveInfinity };
			foreach (Collider c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float t = c.Hit(ray);
				if (t >= 0 && t <= maxDistance + 1e-3f && t < hit.distance)
					hit = new RaycastHit { distance = t, collider = c };
			}
			return hit.collider != null;
		}
		/// <summary>
		/// The mask ~0 takes every layer, while Unity's default mask skips the Ignore Raycast
		/// layer.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) { return Raycast(ray, out hit, maxDistance, ~0); }
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, Mathf.Infinity, ~0); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask) { return Raycast(new Ray(origin, direction), out hit, maxDistance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) { RaycastHit h; return Raycast(new Ray(origin, direction), out h, maxDistance, layerMask); }

		static bool Related(GameObject a, GameObject b)
		{
			for (Transform t = a.transform; t != null; t = t.parent) if (t == b.transform) return true;
			for (Transform t = b.transform; t != null; t = t.parent) if (t == a.transform) return true;
			return false;
		}

		// Puts the body on the solid collider it passed through on the way down, if any.
		internal static bool Land(Collider body, float oldBottom)
		{
			Bounds b = body.bounds;
			foreach (Collider c in Colliders())
			{
				if (c.isTrigger || Related(c.gameObject, body.gameObject)) continue;
				Bounds g = c.bounds;
				if (b.min.x > g.max.x || g.min.x > b.max.x || b.min.z > g.max.z || g.min.z > b.max.z) continue;
				if (g.max.y <= oldBottom + 1e-3f && g.max.y >= b.min.y - 1e-3f)
				{
					body.transform.position += new Vector3(0, g.max.y - b.min.y, 0);
					return true;
				}
			}
			return false;
		}

		static Rigidbody Body(GameObject g) { return g.GetComponent<Rigidbody>(); }

		internal static void Simulate()
		{
			float dt = Time.deltaTime;
			foreach (Rigidbody rb in Engine.objects.Where(g => g.activeInHierarchy).Select(Body).Where(r => r && !r.isKinematic).ToList())
			{
				Collider col = rb.collider;
				rb.velocity += Vector3.down * gravity * dt;
				float bottom = col ? col.bounds.min.y : 0;
				rb.transform.position += rb.velocity * dt;
				rb.impact = rb.velocity;
				if (col && rb.velocity.y <= 0 && Land(col, bottom)) rb.velocity = new Vector3(rb.velocity.x, 0, rb.velocity.z);
			}
			foreach (NavMeshAgent a in Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<NavMeshAgent>()).Where(a => a && a.enabled).ToList())
			{
				Vector3 to = a.destination - a.transform.position;
				float step = Math.Min(a.speed * dt, to.magnitude - a.stoppingDistance);
				if (step <= 0) continue;
				a.transform.position += to.normalized * step;
				// The agent turns the body about y toward where it walks.
				if (to.x != 0 || to.z != 0) a.transform.rotation = Quaternion.LookRotation(new Vector3(to.x, 0, to.z));
			}
			List<Collider> all = Colliders().ToList();
			List<Bounds> box = all.Select(c => c.bounds).ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					// No Exit message is ever sent here. CharacterController pairs also get
					// OnCollisionEnter and Stay, while Unity sends OnTriggerExit and
					// OnCollisionExit and reports controller contacts through
					// OnControllerColliderHit.
					if (!Moving(a) && !Moving(b) || !box[i].Intersects(box[j]) || Related(a.gameObject, b.gameObject)) continue;
					bool enter = !touching.Contains((a, b));
					now.Add((a, b));
					if (a.isTrigger || b.isTrigger)
					{
						string m = enter ? "OnTriggerEnter" : "OnTriggerStay";
						Notify(a.gameObject, m, b);
						Notify(b.gameObject, m, a);
					}
					else
					{
						string m = enter ? "OnCollisionEnter" : "OnCollisionStay";
						Vector3 rv = Velocity(a) - Velocity(b);
						Notify(a.gameObject, m, new Collision { gameObject = b.gameObject, relativeVelocity = rv });
						Notify(b.gameObject, m, new Collision { gameObject = a.gameObject, relativeVelocity = -rv });
					}
				}
			touching = now;
		}

		static bool Moving(Collider c) { return c is CharacterController || Body(c.gameObject); }

		static Vector3 Velocity(Collider c)
		{
			Rigidbody rb = Body(c.gameObject);
			if (rb) return rb.impact;
			return c is CharacterController cc ? cc.velocity : Vector3.zero;
		}

		static void Notify(GameObject g, string method, object arg)
		{
			if (g.activeInHierarchy) g.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
		}
	}
}
