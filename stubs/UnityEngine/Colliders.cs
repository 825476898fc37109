// Stands in for the engine's colliders: BoxCollider and SphereCollider as world-space axis-aligned boxes and spheres
// (centre and size scaled and turned by the transform), with the overlap, push-out and ray tests the physics uses.
using System;

namespace UnityEngine
{
	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		internal Bounds box; // the world box and body as the physics last took them
		internal Rigidbody body;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody rb = t.GetComponent<Rigidbody>();
					if (rb != null) return rb;
				}
				return null;
			}
		}

		public abstract Bounds bounds { get; }
		internal abstract bool IsSphere { get; }
		internal float Radius { get { return box.extents.x; } }

		internal Vector3 World(Vector3 local)
		{
			Vector3 s = transform.lossyScale;
			return transform.position + transform.rotation * new Vector3(local.x * s.x, local.y * s.y, local.z * s.z);
		}

		// The point of this collider nearest to p (p itself when inside).
		internal Vector3 ClosestPoint(Vector3 p)
		{
			Bounds b = box;
			if (IsSphere)
			{
				Vector3 d = p - b.center;
				return d.magnitude <= Radius ? p : b.center + d.normalized * Radius;
			}
			Vector3 min = b.min, max = b.max;
			return new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
		}

		internal bool Overlaps(Collider o, float skin)
		{
			if (IsSphere) return (o.ClosestPoint(box.center) - box.center).magnitude <= Radius + skin;
			if (o.IsSphere) return o.Overlaps(this, skin);
			Bounds a = box, b = o.box;
			a.extents += new Vector3(skin, skin, skin);
			return a.Intersects(b);
		}

		// Which way and how far this collider must move to leave o. The normal is set even when they only touch.
		internal bool Penetration(Collider o, out Vector3 normal, out float depth)
		{
			Bounds a = box, b = o.box;
			if (IsSphere && o.IsSphere)
			{
				Vector3 d = a.center - b.center;
				normal = d.magnitude > 0 ? d.normalized : Vector3.up;
				depth = Radius + o.Radius - d.magnitude;
			}
			else if (IsSphere || o.IsSphere)
			{
				Collider sphere = IsSphere ? this : o, solid = IsSphere ? o : this;
				Vector3 c = sphere.box.center, p = solid.ClosestPoint(c);
				if (p != c)
				{
					normal = (c - p).normalized;
					depth = sphere.Radius - (c - p).magnitude;
				}
				else
				{
					BoxAxis(new Bounds(c, Vector3.zero), solid.box, Vector3.zero, out normal, out depth);
					depth += sphere.Radius;
				}
				if (!IsSphere) normal = -normal;
			}
			else
			{
				BoxAxis(a, b, body != null ? body.velocity : Vector3.zero, out normal, out depth);
			}
			return depth > 0;
		}

		// The axis of least overlap, preferring the axes this box moves along into the other; depth (z) ranks last,
		// since the scenes lie in the x-y plane.
		static void BoxAxis(Bounds a, Bounds b, Vector3 velocity, out Vector3 normal, out float depth)
		{
			normal = Vector3.up;
			depth = 0;
			float best = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				float side = C(a.center, i) >= C(b.center, i) ? 1 : -1;
				float push = side > 0 ? C(b.max, i) - C(a.min, i) : C(a.max, i) - C(b.min, i);
				float rank = push + (C(velocity, i) * side < 0 ? 0 : 1e6f) + (i == 2 ? 1e3f : 0);
				if (rank < best)
				{
					best = rank;
					depth = push;
					normal = i == 0 ? Vector3.right * side : i == 1 ? Vector3.up * side : Vector3.forward * side;
				}
			}
		}

		static float C(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }

		// The distance along the ray to where it enters this collider.
		internal bool Raycast(Ray ray, out float distance)
		{
			Bounds b = box;
			distance = 0;
			if (IsSphere)
			{
				Vector3 oc = ray.origin - b.center;
				float half = Vector3.Dot(oc, ray.direction), c = Vector3.Dot(oc, oc) - Radius * Radius;
				float disc = half * half - c;
				if (c < 0 || disc < 0) return false;
				distance = -half - Mathf.Sqrt(disc);
				return distance >= 0;
			}
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float o = C(ray.origin, i), d = C(ray.direction, i);
				if (Math.Abs(d) < 1e-9f)
				{
					if (o < C(b.min, i) || o > C(b.max, i)) return false;
					continue;
				}
				float t1 = (C(b.min, i) - o) / d, t2 = (C(b.max, i) - o) / d;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			distance = near;
			return near <= far && near >= 0;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override bool IsSphere { get { return false; } }
		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				Quaternion r = transform.rotation;
				Vector3 x = r * Vector3.right * (size.x * s.x / 2), y = r * Vector3.up * (size.y * s.y / 2), z = r * Vector3.forward * (size.z * s.z / 2);
				Bounds b = new Bounds(World(center), Vector3.zero);
				b.extents = new Vector3(Math.Abs(x.x) + Math.Abs(y.x) + Math.Abs(z.x), Math.Abs(x.y) + Math.Abs(y.y) + Math.Abs(z.y),
					Math.Abs(x.z) + Math.Abs(y.z) + Math.Abs(z.z));
				return b;
			}
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal override bool IsSphere { get { return true; } }
		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
				return new Bounds(World(center), new Vector3(r, r, r) * 2);
			}
		}
	}
}
