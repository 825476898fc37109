// Stands in for the engine's Collision and ContactPoint: what OnCollisionEnter/Stay/Exit receive about the other side.
namespace UnityEngine
{
	public class Collision
	{
		public readonly Collider collider;
		public readonly ContactPoint[] contacts;

		internal Collision(Collider other, Vector3 point, Vector3 normal)
		{
			collider = other;
			contacts = new ContactPoint[] { new ContactPoint { point = point, normal = normal } };
		}

		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }

		// The same contact seen from the other side.
		internal Collision Reversed(Collider other)
		{
			return new Collision(other, contacts[0].point, -contacts[0].normal);
		}
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
	}
}
