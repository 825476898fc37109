// Stands in for the engine's physics: Physics (step, raycast, overlap, trigger and collision messages), LayerMask,
// Ray, RaycastHit, Bounds. Plain: bodies move by velocity, boxes and spheres overlap, a body that hits a solid is
// pushed out and its velocity reflected, along the position axes its constraints leave free.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public const int AllLayers = -1;
		const float Skin = 0.001f;

		static readonly bool[,] ignored = new bool[32, 32];
		static Dictionary<Pair, Collision> touching = new Dictionary<Pair, Collision>();

		// The layer collision matrix of the project settings; the host sets it as the project did.
		public static void IgnoreLayerCollision(int a, int b, bool ignore = true) { ignored[a, b] = ignored[b, a] = ignore; }

		internal static void Reset() { touching.Clear(); Array.Clear(ignored, 0, ignored.Length); }

		public static bool Raycast(Ray ray, out RaycastHit hit, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit[] all = RaycastAll(ray, distance, layerMask);
			hit = all.Length > 0 ? all[0] : new RaycastHit();
			return all.Length > 0;
		}

		// Hits sorted nearest first.
		public static RaycastHit[] RaycastAll(Ray ray, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Colliders())
			{
				float t;
				if ((layerMask & (1 << c.gameObject.layer)) != 0 && c.Raycast(ray, out t) && t <= distance)
					hits.Add(new RaycastHit { collider = c, distance = t, point = ray.GetPoint(t) });
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
		{
			List<Collider> result = new List<Collider>();
			foreach (Collider c in Colliders())
				if ((layerMask & (1 << c.gameObject.layer)) != 0 && (c.ClosestPoint(position) - position).magnitude <= radius)
					result.Add(c);
			return result.ToArray();
		}

		// The enabled colliders of active objects, with their world boxes and bodies taken now.
		internal static List<Collider> Colliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in Engine.AllGameObjects)
			{
				if (!Live(go)) continue;
				foreach (Component c in go.GetComponents(typeof(Collider)))
				{
					Collider col = (Collider)c;
					if (!col.enabled) continue;
					col.box = col.bounds;
					col.body = col.attachedRigidbody;
					list.Add(col);
				}
			}
			return list;
		}

		// Active by its own flag, as in this engine version (a parent's state does not carry down).
		internal static bool Live(GameObject go) { return go != null && go.activeNow; }

		// One fixed step: move the bodies, push them out of solids, then send the trigger and collision messages.
		internal static void Step(float dt)
		{
			List<Collider> colliders = Colliders();
			Dictionary<Rigidbody, List<Collider>> parts = new Dictionary<Rigidbody, List<Collider>>();
			foreach (Collider c in colliders)
				if (c.body != null)
				{
					if (!parts.ContainsKey(c.body)) parts[c.body] = new List<Collider>();
					parts[c.body].Add(c);
				}
			Dictionary<Pair, Collision> contacts = new Dictionary<Pair, Collision>();
			foreach (GameObject go in Engine.AllGameObjects)
			{
				Rigidbody rb = go.GetComponent<Rigidbody>();
				if (rb == null || !Live(go) || rb.isKinematic) continue;
				rb.Move(dt);
				List<Collider> mineAll;
				if (!parts.TryGetValue(rb, out mineAll)) continue;
				Refresh(mineAll);
				foreach (Collider mine in mineAll)
				{
					if (mine.isTrigger) continue;
					foreach (Collider other in colliders)
					{
						if (other.isTrigger || other.body == rb || Ignored(mine, other) || !mine.box.Intersects(other.box)) continue;
						Vector3 normal; float depth;
						if (!mine.Penetration(other, out normal, out depth)) continue;
						Rigidbody orb = other.body;
						bool shared = orb != null && !orb.isKinematic;
						rb.Shift(rb.Unfrozen(normal * (shared ? depth / 2 : depth)));
						Refresh(mineAll);
						if (shared) { orb.Shift(orb.Unfrozen(-normal * (depth / 2))); Refresh(parts[orb]); }
						float into = Vector3.Dot(rb.velocity, normal);
						if (into < 0) rb.velocity -= rb.Unfrozen(normal * (2 * into));
						if (shared && Vector3.Dot(orb.velocity, normal) > 0) orb.velocity -= orb.Unfrozen(normal * (2 * Vector3.Dot(orb.velocity, normal)));
						contacts[new Pair(mine, other)] = new Collision(other, other.ClosestPoint(mine.box.center), normal);
					}
				}
			}
			SendMessages(colliders, contacts);
		}

		static void Refresh(List<Collider> list) { foreach (Collider c in list) c.box = c.bounds; }

		static bool Ignored(Collider a, Collider b) { return ignored[a.gameObject.layer, b.gameObject.layer]; }

		// Every contact the step resolved is reported, though the bodies have moved apart since, and every pair that overlaps now.
		static void SendMessages(List<Collider> colliders, Dictionary<Pair, Collision> contacts)
		{
			Dictionary<Pair, Collision> now = new Dictionary<Pair, Collision>(contacts);
			List<Collider> sorted = new List<Collider>(colliders);
			sorted.Sort((a, b) => a.box.min.x.CompareTo(b.box.min.x));
			for (int i = 0; i < sorted.Count; i++)
			{
				for (int j = i + 1; j < sorted.Count && sorted[j].box.min.x <= sorted[i].box.max.x + Skin; j++)
				{
					Collider a = sorted[i], b = sorted[j];
					Rigidbody ra = a.body, rb = b.body;
					if ((ra == null && rb == null) || (ra != null && ra == rb) || Ignored(a, b)) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					if (!trigger && !((ra != null && !ra.isKinematic) || (rb != null && !rb.isKinematic))) continue;
					if (!a.Overlaps(b, trigger ? 0 : Skin)) continue;
					Pair p = new Pair(a, b);
					Collision c;
					if (trigger) c = null;
					else if (!contacts.TryGetValue(p, out c)) c = Contact(a, b);
					now[p] = c;
				}
			}
			foreach (KeyValuePair<Pair, Collision> e in now)
				Send(e.Key, e.Value, touching.ContainsKey(e.Key) ? "Stay" : "Enter");
			foreach (KeyValuePair<Pair, Collision> e in touching)
				if (!now.ContainsKey(e.Key) && e.Key.a != null && e.Key.b != null && e.Key.a.enabled && e.Key.b.enabled
					&& Live(e.Key.a.gameObject) && Live(e.Key.b.gameObject))
					Send(e.Key, e.Value, "Exit");
			touching = now;
		}

		static Collision Contact(Collider a, Collider b)
		{
			Vector3 normal; float depth;
			a.Penetration(b, out normal, out depth);
			return new Collision(b, b.ClosestPoint(a.box.center), normal);
		}

		// Both sides hear of it: the collider's object and its Rigidbody's object, each about the other side.
		static void Send(Pair p, Collision c, string phase)
		{
			if (c == null)
			{
				Deliver(p.a, "OnTrigger" + phase, p.b);
				Deliver(p.b, "OnTrigger" + phase, p.a);
				return;
			}
			Collision back = c.collider == p.b ? c.Reversed(p.a) : c;
			Collision forth = c.collider == p.b ? c : c.Reversed(p.b);
			Deliver(p.a, "OnCollision" + phase, forth);
			Deliver(p.b, "OnCollision" + phase, back);
		}

		static void Deliver(Collider to, string message, object arg)
		{
			if (to == null) return;
			SendToBehaviours(to.gameObject, message, arg);
			Rigidbody rb = to.attachedRigidbody;
			if (rb != null && rb.gameObject != to.gameObject) SendToBehaviours(rb.gameObject, message, arg);
		}

		// The engine's message send: every MonoBehaviour on the object that has the method, of any visibility.
		internal static void SendToBehaviours(GameObject go, string message, object arg)
		{
			if (go == null) return;
			foreach (Component c in go.GetComponents(typeof(MonoBehaviour)))
				if (c) Messages.Call((MonoBehaviour)c, message, arg);
		}

		// An unordered pair of colliders, compared by reference.
		struct Pair : IEquatable<Pair>
		{
			public readonly Collider a, b;
			public Pair(Collider a, Collider b) { this.a = a; this.b = b; }
			public bool Equals(Pair o) { return ((object)a == o.a && (object)b == o.b) || ((object)a == o.b && (object)b == o.a); }
			public override bool Equals(object o) { return o is Pair && Equals((Pair)o); }
			public override int GetHashCode()
			{
				return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(a) ^ System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(b);
			}
		}
	}

	public struct LayerMask
	{
		// The project's layer names: the engine's built-in layers and the user layers the code names.
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", null, null, null,
			null, "PlayerAttack", null, "GameBoundsEnemy" };

		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
		public static int NameToLayer(string name) { return Array.IndexOf(names, name); }
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction { get; }
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint(float distance) { return origin + direction * distance; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public struct Bounds
	{
		public Vector3 center, extents;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
		public bool Intersects(Bounds b)
		{
			return min.x <= b.max.x && max.x >= b.min.x && min.y <= b.max.y && max.y >= b.min.y && min.z <= b.max.z && max.z >= b.min.z;
		}
	}
}
