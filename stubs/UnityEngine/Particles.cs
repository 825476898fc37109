// Stands in for the engine's particles: ParticleSystem (Shuriken) and the legacy ParticleEmitter. State only.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public float startRotation;
	}

	public class ParticleEmitter : Component
	{
		public float minSize = 0.1f;
		public float maxSize = 0.1f;
	}
}
