// Stand-in for the Unity engine's physics: Physics (raycasts against box and sphere colliders, and the fixed step
// that moves rigidbodies and sends the trigger and collision messages), Collider, BoxCollider, SphereCollider and
// Rigidbody.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine.StandIn;

namespace UnityEngine {
	public static class Physics {
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
		internal static readonly Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) {
			return Cast(origin, direction, distance, layerMask, out hitInfo);
		}
		public static bool Raycast(Ray ray, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) {
			RaycastHit hit;
			return Cast(ray.origin, ray.direction, distance, layerMask, out hit);
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) {
			return Cast(ray.origin, ray.direction, distance, layerMask, out hitInfo);
		}

		// The nearest hit among the enabled colliders of active scene objects on the mask's layers; triggers count,
		// and a ray that starts inside a collider does not hit it (as in Unity).
		static bool Cast(Vector3 origin, Vector3 direction, float distance, int mask, out RaycastHit hit) {
			return Cast(origin, direction, distance, c => (mask & (1 << c.gameObject.layer)) != 0, out hit);
		}
		// The ground under a point: the nearest solid collider straight below that nothing moves (floors, stairs).
		internal static bool Ground(Vector3 origin, out RaycastHit hit) {
			return Cast(origin, Vector3.down, Mathf.Infinity, c => !c.isTrigger && Body(c) == null, out hit);
		}
		static bool Cast(Vector3 origin, Vector3 direction, float distance, Func<Collider, bool> counts, out RaycastHit hit) {
			hit = new RaycastHit();
			bool got = false;
			foreach (Collider c in Live()) {
				RaycastHit h;
				if (!counts(c) || !c.Raycast(new Ray(origin, direction), out h, distance)) continue;
				if (!got || h.distance < hit.distance) { hit = h; got = true; }
			}
			return got;
		}

		static List<Collider> Live() {
			List<Collider> list = new List<Collider>();
			foreach (Object o in Object.FindObjectsOfType(typeof(Collider))) {
				Collider c = o as Collider;
				if (c != null && c.enabled && c.gameObject.active && !Engine.IsAsset(c)) list.Add(c);
			}
			return list;
		}

		// ---- the fixed step ----
		struct Pair : IEquatable<Pair> {
			public Collider a, b;
			public bool Equals(Pair o) {
				return (ReferenceEquals(a, o.a) && ReferenceEquals(b, o.b)) || (ReferenceEquals(a, o.b) && ReferenceEquals(b, o.a));
			}
			public override bool Equals(object o) { return o is Pair && Equals((Pair)o); }
			public override int GetHashCode() { return RuntimeHelpers.GetHashCode(a) ^ RuntimeHelpers.GetHashCode(b); }
		}
		// The pairs that touch, each with whether it is a trigger contact.
		static Dictionary<Pair, bool> touching = new Dictionary<Pair, bool>();

		// Called by the loop after each FixedUpdate step.
		internal static void Simulate(float dt) {
			if (dt <= 0f) return;
			foreach (Object o in Object.FindObjectsOfType(typeof(Rigidbody))) {
				Rigidbody r = o as Rigidbody;
				if (r != null && r.gameObject.active && !Engine.IsAsset(r)) r.Step(dt);
			}
			List<Collider> cols = Live();
			int n = cols.Count;
			Shape[] shapes = new Shape[n];
			Component[] bodies = new Component[n];
			for (int i = 0; i < n; i++) bodies[i] = Body(cols[i]);
			Dictionary<Pair, bool> now = new Dictionary<Pair, bool>();
			// Only something that moves (a rigidbody, or an object walked by a NavMeshAgent) meets anything.
			for (int i = 0; i < n; i++) {
				if (bodies[i] == null) continue;
				for (int j = 0; j < n; j++) {
					if (j == i || (bodies[j] != null && j < i) || ReferenceEquals(bodies[i], bodies[j])) continue;
					Collider a = cols[i], b = cols[j];
					Rigidbody ra = bodies[i] as Rigidbody, rb = bodies[j] as Rigidbody;
					bool trigger = a.isTrigger || b.isTrigger;
					if (!trigger && Inv(ra) == 0f && Inv(rb) == 0f) continue;
					Shape sa = shapes[i] ?? (shapes[i] = a.GetShape()), sb = shapes[j] ?? (shapes[j] = b.GetShape());
					Vector3 normal;
					float depth;
					if (!Shape.Overlap(sa, sb, out normal, out depth)) continue;
					now[new Pair { a = a, b = b }] = trigger;
					if (!trigger) Resolve(ra, rb, normal, depth);
				}
			}
			Dictionary<Pair, bool> before = touching;
			touching = now;
			foreach (KeyValuePair<Pair, bool> p in now) {
				bool old;
				Tell(p.Key, p.Value, before.TryGetValue(p.Key, out old) && old == p.Value ? "Stay" : "Enter");
			}
			foreach (KeyValuePair<Pair, bool> p in before) {
				bool trigger;
				if (!now.TryGetValue(p.Key, out trigger) || trigger != p.Value) Tell(p.Key, p.Value, "Exit");
			}
		}

		// What moves a collider: its rigidbody, else a NavMeshAgent on it or above it; null for a still collider.
		static Component Body(Collider c) {
			Rigidbody r = c.attachedRigidbody;
			if (r != null) return r;
			for (Transform t = c.transform; t != null; t = t.parent) {
				NavMeshAgent agent = t.GetComponent<NavMeshAgent>();
				if (agent != null) return agent;
			}
			return null;
		}
		static float Inv(Rigidbody r) { return r != null && !r.isKinematic && r.mass > 0f ? 1f / r.mass : 0f; }
		static Vector3 Vel(Rigidbody r) { return Inv(r) > 0f ? r.velocity : Vector3.zero; }

		// Pushes the bodies apart along the normal and takes away the speed with which they approach; a fast hit
		// keeps a fifth of it as a bounce.
		static void Resolve(Rigidbody ra, Rigidbody rb, Vector3 normal, float depth) {
			float ia = Inv(ra), ib = Inv(rb), sum = ia + ib;
			if (depth > 0f) {
				if (ia > 0f) ra.transform.position += normal * (depth * ia / sum);
				if (ib > 0f) rb.transform.position -= normal * (depth * ib / sum);
			}
			float vn = Vector3.Dot(Vel(ra) - Vel(rb), normal);
			if (vn >= 0f) return;
			float j = -(vn < -2f ? 1.2f : 1f) * vn / sum;
			if (ia > 0f) ra.velocity += normal * (j * ia);
			if (ib > 0f) rb.velocity -= normal * (j * ib);
		}

		static void Tell(Pair p, bool trigger, string phase) {
			if (trigger) {
				Send(p.a, "OnTrigger" + phase, p.b);
				Send(p.b, "OnTrigger" + phase, p.a);
				return;
			}
			Send(p.a, "OnCollision" + phase, new Collision());
			Send(p.b, "OnCollision" + phase, new Collision());
		}
		// Destroyed or inactive objects get nothing; their partners still get the Exit.
		static void Send(Collider to, string message, object arg) {
			if (to != null && to.gameObject.active) to.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}
	}

	// A collider's shape in world space: a sphere (c, r) or an oriented box (c, unit axes u, half sizes e).
	internal class Shape {
		public Vector3 c;
		public float r;
		public bool sphere;
		public Vector3[] u = { Vector3.right, Vector3.up, Vector3.forward };
		public float[] e = new float[3];

		// The world images of the local centre and axes (the transform's scale included).
		public static Shape Make(Transform t, Vector3 center, Vector3 size, float radius, bool sphere) {
			Shape s = new Shape { c = t.TransformPoint(center), sphere = sphere };
			for (int i = 0; i < 3; i++) {
				Vector3 unit = Vector3.zero;
				unit[i] = 1f;
				Vector3 col = t.TransformPoint(center + unit) - s.c;
				float len = col.magnitude;
				if (len > 1e-9f) s.u[i] = col / len;
				s.e[i] = len * Math.Abs(size[i]) * 0.5f;
				s.r = Math.Max(s.r, len * Math.Abs(radius));
			}
			if (sphere) s.e[0] = s.e[1] = s.e[2] = s.r;
			return s;
		}
		// Half the length of the shape's shadow on a unit axis.
		public float Reach(Vector3 axis) {
			return sphere ? r : e[0] * Math.Abs(Vector3.Dot(u[0], axis)) + e[1] * Math.Abs(Vector3.Dot(u[1], axis)) + e[2] * Math.Abs(Vector3.Dot(u[2], axis));
		}
		public Bounds Bounds() { return new Bounds(c, 2f * new Vector3(Reach(Vector3.right), Reach(Vector3.up), Reach(Vector3.forward))); }
		public Vector3 Closest(Vector3 p) {
			Vector3 q = c;
			for (int i = 0; i < 3; i++) q += u[i] * Mathf.Clamp(Vector3.Dot(p - c, u[i]), -e[i], e[i]);
			return q;
		}

		// Distance along a unit direction to where the ray enters the shape, with the surface normal there.
		public bool Ray(Vector3 o, Vector3 d, out float t, out Vector3 normal) {
			t = 0f;
			normal = Vector3.zero;
			if (sphere) {
				Vector3 oc = o - c;
				float b = Vector3.Dot(oc, d), k = oc.sqrMagnitude - r * r, disc = b * b - k;
				if (k <= 0f || b > 0f || disc < 0f) return false;
				t = -b - (float)Math.Sqrt(disc);
				normal = (o + d * t - c).normalized;
				return true;
			}
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			for (int i = 0; i < 3; i++) {
				float p = Vector3.Dot(u[i], c - o), f = Vector3.Dot(u[i], d);
				if (Math.Abs(f) < 1e-9f) {
					if (Math.Abs(p) > e[i]) return false;
					continue;
				}
				float t1 = (p - e[i]) / f, t2 = (p + e[i]) / f;
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > tmin) { tmin = t1; normal = f > 0f ? -u[i] : u[i]; }
				tmax = Math.Min(tmax, t2);
				if (tmin > tmax) return false;
			}
			if (tmin <= 0f) return false;
			t = tmin;
			return true;
		}

		// Whether a and b touch; normal points from b to a, depth is how far they sink into each other.
		public static bool Overlap(Shape a, Shape b, out Vector3 normal, out float depth) {
			if (a.sphere && b.sphere) {
				Vector3 d = a.c - b.c;
				float m = d.magnitude;
				normal = m > 1e-6f ? d / m : Vector3.up;
				depth = a.r + b.r - m;
			} else if (a.sphere || b.sphere) {
				Shape s = a.sphere ? a : b, box = a.sphere ? b : a;
				Vector3 point = box.Closest(s.c);
				Vector3 d = s.c - point;
				float m = d.magnitude;
				if (m > 1e-6f) {
					normal = d / m;
					depth = s.r - m;
				} else {
					// The centre is inside the box: it leaves through the nearest face.
					int best = 0;
					float gap = float.PositiveInfinity, side = 1f;
					for (int i = 0; i < 3; i++) {
						float p = Vector3.Dot(s.c - box.c, box.u[i]);
						if (box.e[i] - Math.Abs(p) < gap) { gap = box.e[i] - Math.Abs(p); best = i; side = p >= 0f ? 1f : -1f; }
					}
					normal = box.u[best] * side;
					depth = s.r + gap;
				}
				if (!a.sphere) normal = -normal;
			} else {
				// Separating axes: the faces of both boxes and the crossings of their edges.
				normal = Vector3.up;
				depth = float.PositiveInfinity;
				Vector3 dc = a.c - b.c;
				for (int k = 0; k < 15 && depth > -Skin; k++) {
					Vector3 axis = k < 3 ? a.u[k] : k < 6 ? b.u[k - 3] : Vector3.Cross(a.u[(k - 6) / 3], b.u[(k - 6) % 3]);
					float len = axis.magnitude;
					if (len < 1e-4f) continue;
					axis /= len;
					float dist = Vector3.Dot(dc, axis), o = a.Reach(axis) + b.Reach(axis) - Math.Abs(dist);
					if (o < depth) { depth = o; normal = dist >= 0f ? axis : -axis; }
				}
			}
			return depth > -Skin;
		}
		const float Skin = 0.002f;   // shapes this close still touch, so a body resting on the floor stays in contact
	}

	public abstract class Collider : Component {
		bool enabled_ = true;
		// Collider is a Component, not a Behaviour, but can be switched off: it is then neither hit nor touched.
		public bool enabled { get { return enabled_; } set { enabled_ = value; } }
		public bool isTrigger;

		internal abstract Shape GetShape();
		public Bounds bounds { get { return GetShape().Bounds(); } }
		public Rigidbody attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody r = t.GetComponent<Rigidbody>();
					if (r != null) return r;
				}
				return null;
			}
		}
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) {
			hitInfo = new RaycastHit();
			float t;
			Vector3 normal;
			if (ray.direction == Vector3.zero || !GetShape().Ray(ray.origin, ray.direction, out t, out normal) || t > distance) return false;
			hitInfo = new RaycastHit { point = ray.GetPoint(t), normal = normal, distance = t, collider = this };
			return true;
		}
	}

	public class BoxCollider : Collider {
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		internal override Shape GetShape() { return Shape.Make(transform, center, size, 0f, false); }
	}

	public class SphereCollider : Collider {
		public float radius = 0.5f;
		internal override Shape GetShape() { return Shape.Make(transform, Vector3.zero, Vector3.zero, radius, true); }
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool isKinematic;
		public float mass = 1f;
		Vector3 accel;   // pending from AddForce until the next step

		// A force, applied over the next step.
		public void AddForce(Vector3 force) { accel += force / (mass > 0f ? mass : 1f); }

		internal void Step(float dt) {
			Vector3 a = accel;
			accel = Vector3.zero;
			if (isKinematic) return;
			velocity += (a + Physics.gravity) * dt;
			transform.position += velocity * dt;
		}
	}
}
