// Stand-in for the Unity 4 engine: Physics (raycasts, overlaps, ignore rules, and the per-frame step:
// rigidbodies, then trigger messages).
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Physics
	{
		const int DefaultRaycastLayers = ~(1 << 2);
		const float Eps = 1e-4f;

		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		static readonly List<KeyValuePair<Collider, Collider>> ignoredPairs = new List<KeyValuePair<Collider, Collider>>();
		static readonly bool[] ignoredLayers = new bool[32 * 32];
		static HashSet<Pair> touching = new HashSet<Pair>();

		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
		{
			ignoredPairs.RemoveAll(p => Same(p, collider1, collider2));
			if (ignore) ignoredPairs.Add(new KeyValuePair<Collider, Collider>(collider1, collider2));
		}

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			ignoredLayers[layer1 * 32 + layer2] = ignoredLayers[layer2 * 32 + layer1] = ignore;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, distance, layerMask);
		}

		// Nearest collider (triggers included) the ray enters within distance; colliders holding the origin are skipped.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			if (d == Vector3.zero) return false;
			bool found = false;
			foreach (Collider col in Internal_Colliders())
			{
				if ((layerMask & (1 << col.gameObject.layer)) == 0) continue;
				Vector3 c, h;
				float t;
				bool sphere = col.Internal_Shape(out c, out h);
				if (!(sphere ? RaySphere(origin, d, c, h.x, out t) : RayBox(origin, d, c - h, c + h, out t))) continue;
				if (t > distance || (found && t >= hitInfo.m_Distance)) continue;
				found = true;
				hitInfo.m_Distance = t; hitInfo.m_Point = origin + d * t; hitInfo.m_Collider = col;
			}
			return found;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1)
		{
			List<Collider> list = new List<Collider>();
			Vector3 r = new Vector3(radius, radius, radius);
			foreach (Collider col in Internal_Colliders())
			{
				if ((layerMask & (1 << col.gameObject.layer)) == 0) continue;
				Vector3 c, h;
				bool sphere = col.Internal_Shape(out c, out h);
				if (Overlap(position, r, true, c, h, sphere)) list.Add(col);
			}
			return list.ToArray();
		}

		static bool RayBox(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float t)
		{
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			t = 0f;
			for (int i = 0; i < 3; i++)
			{
				if (d[i] == 0f) { if (o[i] < min[i] || o[i] > max[i]) return false; continue; }
				float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > tmin) tmin = t1;
				if (t2 < tmax) tmax = t2;
			}
			if (tmin > tmax || tmin < 0f) return false;
			t = tmin;
			return true;
		}

		static bool RaySphere(Vector3 o, Vector3 d, Vector3 c, float r, out float t)
		{
			Vector3 m = o - c;
			float b = Vector3.Dot(m, d), disc = b * b - (m.sqrMagnitude - r * r);
			t = disc < 0f ? -1f : -b - Mathf.Sqrt(disc);
			return t >= 0f;
		}

		// Shapes overlap (touching does not count); a sphere is (center, radius = half.x).
		static bool Overlap(Vector3 ca, Vector3 ha, bool sa, Vector3 cb, Vector3 hb, bool sb)
		{
			if (sa && sb) return (ca - cb).sqrMagnitude < (ha.x + hb.x) * (ha.x + hb.x);
			if (sa || sb)
			{
				Vector3 sc = sa ? ca : cb, bc = sa ? cb : ca, bh = sa ? hb : ha;
				float r = sa ? ha.x : hb.x;
				Vector3 p = Vector3.Max(bc - bh, Vector3.Min(bc + bh, sc));
				return (p - sc).sqrMagnitude < r * r;
			}
			for (int i = 0; i < 3; i++)
				if (ca[i] - ha[i] >= cb[i] + hb[i] || ca[i] + ha[i] <= cb[i] - hb[i]) return false;
			return true;
		}

		static bool Same(KeyValuePair<Collider, Collider> p, Collider a, Collider b)
		{
			return (ReferenceEquals(p.Key, a) && ReferenceEquals(p.Value, b)) || (ReferenceEquals(p.Key, b) && ReferenceEquals(p.Value, a));
		}

		static bool Ignored(Collider a, Collider b)
		{
			if (ignoredLayers[a.gameObject.layer * 32 + b.gameObject.layer]) return true;
			foreach (KeyValuePair<Collider, Collider> p in ignoredPairs) if (Same(p, a, b)) return true;
			return false;
		}

		static bool Below(Transform t, Transform root)
		{
			for (; t != null; t = t.parent) if (ReferenceEquals(t, root)) return true;
			return false;
		}

		static bool HasBody(Collider c)
		{
			if (c is CharacterController) return true;
			for (Transform t = c.transform; t != null; t = t.parent)
				if (Internal_Find<Rigidbody>(t.gameObject) != null || Internal_Find<CharacterController>(t.gameObject) != null) return true;
			return false;
		}

		internal static T Internal_Find<T>(GameObject go) where T : Component
		{
			foreach (Component c in go.Internal_Components)
				if (c is T && !c.Internal_Destroyed) return (T)c;
			return null;
		}

		// Enabled colliders of live, active scene objects.
		internal static List<Collider> Internal_Colliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in new List<GameObject>(GameObject.Internal_All))
			{
				if (go.Internal_Destroyed || !go.Internal_ActiveInHierarchy) continue;
				foreach (Component c in go.Internal_Components)
				{
					Collider col = c as Collider;
					if (col != null && !col.Internal_Destroyed && col.enabled) list.Add(col);
				}
			}
			return list;
		}

		// Moves the box (center, half) by motion straight to the first non-trigger collider in the way (not under self,
		// not ignored with the movers), then slides on with the rest less the axes it met; reports the blocked sides.
		internal static Vector3 Internal_Sweep(Transform self, List<Collider> movers, Vector3 center, Vector3 half, Vector3 motion, out CollisionFlags flags)
		{
			List<Vector3> boxes = new List<Vector3>();
			foreach (Collider col in Internal_Colliders())
			{
				if (col.isTrigger || Below(col.transform, self)) continue;
				CharacterController other = col as CharacterController;
				if (other != null && !other.detectCollisions) continue;
				bool skip = false;
				foreach (Collider m in movers) skip |= Ignored(m, col);
				if (skip) continue;
				Vector3 mn, mx;
				col.Internal_Box(out mn, out mx);
				boxes.Add(mn); boxes.Add(mx);
			}
			flags = CollisionFlags.None;
			Vector3 moved = Vector3.zero, rest = motion;
			int met = 0;
			for (int pass = 0; pass < 4; pass++)
			{
				float first = 1f, t;
				int axes = 0;
				for (int k = 0; k < boxes.Count; k += 2)
				{
					int hit = Deeper(center, half, rest, boxes[k], boxes[k + 1]);
					t = 0f;
					if (hit < 0) hit = Hit(center, half, rest, boxes[k], boxes[k + 1], out t);
					if (hit != 0 && t < first) { first = t; axes = hit; }
				}
				center += rest * first;
				moved += rest * first;
				if (axes == 0) break;
				met |= axes;
				for (int a = 0; a < 3; a++)
					if ((axes >> a & 1) != 0)
					{
						flags |= a != 1 ? CollisionFlags.Sides : (rest.y > 0f ? CollisionFlags.Above : CollisionFlags.Below);
						rest[a] = 0f;
					}
				rest *= 1f - first;
			}
			for (int a = 0; a < 3; a++) if ((met >> a & 1) == 0) moved[a] = motion[a];
			return moved;
		}

		// When the box (c, h) moving by m first meets [mn, mx] (touching within Eps does not count): the time (0..1)
		// and the axes (bits) of the faces it meets; 0 if it does not.
		static int Hit(Vector3 c, Vector3 h, Vector3 m, Vector3 mn, Vector3 mx, out float t)
		{
			float enter = float.NegativeInfinity, exit = 1f;
			Vector3 at = Vector3.zero;
			t = 0f;
			for (int i = 0; i < 3; i++)
			{
				float lo = mn[i] - h[i] - c[i] + Eps, hi = mx[i] + h[i] - c[i] - Eps;
				if (m[i] == 0f) { if (lo >= 0f || hi <= 0f) return 0; continue; }
				at[i] = System.Math.Min(lo / m[i], hi / m[i]);
				enter = System.Math.Max(enter, at[i]);
				exit = System.Math.Min(exit, System.Math.Max(lo / m[i], hi / m[i]));
			}
			if (!(enter < exit && exit > 0f)) return 0;
			int axes = 0;
			for (int i = 0; i < 3; i++)
				if (m[i] != 0f && (enter - at[i]) * System.Math.Abs(m[i]) <= Eps)
				{
					axes |= 1 << i;
					t = System.Math.Max(t, at[i] - Eps / System.Math.Abs(m[i]));
				}
			return axes;
		}

		// A collider the box (c, h) already overlaps by more than Eps on every axis stops only motion m deeper in on the
		// axis of its shortest way out: that axis's bit, or 0; -1 if it does not overlap so.
		static int Deeper(Vector3 c, Vector3 h, Vector3 m, Vector3 mn, Vector3 mx)
		{
			int axis = 0;
			float least = float.MaxValue, way = 0f;
			for (int i = 0; i < 3; i++)
			{
				float down = c[i] + h[i] - mn[i], up = mx[i] - c[i] + h[i];
				if (down <= Eps || up <= Eps) return -1;
				if (down < least) { least = down; axis = i; way = -1f; }
				if (up < least) { least = up; axis = i; way = 1f; }
			}
			return m[axis] * way < 0f ? 1 << axis : 0;
		}

		internal static void Internal_Step(float dt)
		{
			if (dt <= 0f) return;
			ignoredPairs.RemoveAll(p => p.Key == null || p.Value == null);
			foreach (GameObject go in new List<GameObject>(GameObject.Internal_All))
				if (!go.Internal_Destroyed && go.Internal_ActiveInHierarchy)
					foreach (Component c in go.Internal_Components.ToArray())
						if (c is Rigidbody && !c.Internal_Destroyed) ((Rigidbody)c).Internal_Step(dt);

			List<Collider> cols = Internal_Colliders();
			HashSet<Pair> now = new HashSet<Pair>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					Collider a = cols[i], b = cols[j];
					// Only pairs with a trigger are tracked and messaged here, whereas Unity also
					// sends OnCollisionEnter, OnCollisionStay and OnCollisionExit between solid
					// colliders.
					if (!a.isTrigger && !b.isTrigger) continue;
					if (ReferenceEquals(a.gameObject, b.gameObject)) continue;
					Rigidbody ra = a.attachedRigidbody;
					if (ra != null && ReferenceEquals(ra, b.attachedRigidbody)) continue;
					if ((!HasBody(a) && !HasBody(b)) || Ignored(a, b)) continue;
					Vector3 ca, ha, cb, hb;
					bool sa = a.Internal_Shape(out ca, out ha), sb = b.Internal_Shape(out cb, out hb);
					if (Overlap(ca, ha, sa, cb, hb, sb)) now.Add(new Pair(a, b));
				}
			HashSet<Pair> before = touching;
			touching = now;
			foreach (Pair p in now) Send(p, before.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (Pair p in before)
				if (!now.Contains(p) && Live(p.a) && Live(p.b)) Send(p, "OnTriggerExit");
		}

		static bool Live(Collider c)
		{
			return !c.Internal_Destroyed && c.enabled && !c.gameObject.Internal_Destroyed && c.gameObject.Internal_ActiveInHierarchy;
		}

		static void Send(Pair p, string message)
		{
			if (Live(p.a) && Live(p.b)) p.a.SendMessage(message, p.b, SendMessageOptions.DontRequireReceiver);
			if (Live(p.a) && Live(p.b)) p.b.SendMessage(message, p.a, SendMessageOptions.DontRequireReceiver);
		}

		internal static void Internal_Reset()
		{
			gravity = new Vector3(0f, -9.81f, 0f);
			ignoredPairs.Clear();
			System.Array.Clear(ignoredLayers, 0, ignoredLayers.Length);
			touching = new HashSet<Pair>();
		}

		struct Pair : System.IEquatable<Pair>
		{
			public readonly Collider a, b;
			public Pair(Collider a, Collider b) { this.a = a; this.b = b; }
			public bool Equals(Pair o) { return (ReferenceEquals(a, o.a) && ReferenceEquals(b, o.b)) || (ReferenceEquals(a, o.b) && ReferenceEquals(b, o.a)); }
			public override bool Equals(object o) { return o is Pair && Equals((Pair)o); }
			public override int GetHashCode() { return RuntimeHelpers.GetHashCode(a) ^ RuntimeHelpers.GetHashCode(b); }
		}
	}
}
