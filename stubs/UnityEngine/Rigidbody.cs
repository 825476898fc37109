// Stands in for the engine's Rigidbody: moved by its velocity each fixed step (drag, kinematic, constraints, sleep);
// forces change the velocity. No gravity and no rotation. A non-kinematic body under a moving one is not carried along.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotation = 112, FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public float drag;
		public bool isKinematic;
		public RigidbodyConstraints constraints;
		bool sleeping;

		public void Sleep() { sleeping = true; velocity = Vector3.zero; }
		public void WakeUp() { sleeping = false; }

		// A force acts for one fixed step, as the engine's default force mode.
		public void AddForce(Vector3 force)
		{
			sleeping = false;
			velocity += force * (Time.fixedDeltaTime / mass);
		}

		// Pushes away from the centre, weaker with distance, nothing beyond the radius.
		public void AddExplosionForce(float force, Vector3 position, float radius)
		{
			Vector3 d = transform.position - position;
			if (radius > 0 && d.magnitude > radius) return;
			float falloff = radius > 0 ? 1 - d.magnitude / radius : 1;
			AddForce((d.magnitude > 0 ? d.normalized : Vector3.up) * (force * falloff));
		}

		internal void Move(float dt)
		{
			if (sleeping && velocity == Vector3.zero) return;
			sleeping = false;
			velocity = Unfrozen(velocity * Math.Max(0f, 1 - drag * dt));
			Shift(velocity * dt);
		}

		// The part of a move or a velocity change along the position axes the constraints leave free.
		internal Vector3 Unfrozen(Vector3 v)
		{
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0;
			return v;
		}

		// Moves the body; what is under it goes along, but for bodies of their own, which move in world space on their own.
		internal void Shift(Vector3 d)
		{
			List<KeyValuePair<Transform, Vector3>> own = new List<KeyValuePair<Transform, Vector3>>();
			Own(transform, own);
			transform.position += d;
			foreach (KeyValuePair<Transform, Vector3> o in own) o.Key.position = o.Value;
		}

		static void Own(Transform t, List<KeyValuePair<Transform, Vector3>> own)
		{
			foreach (Transform c in t.children)
			{
				Rigidbody rb = c.GetComponent<Rigidbody>();
				if (rb != null && !rb.isKinematic && Physics.Live(c.gameObject)) own.Add(new KeyValuePair<Transform, Vector3>(c, c.position));
				else Own(c, own);
			}
		}
	}
}
