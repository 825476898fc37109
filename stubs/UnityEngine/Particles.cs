// Stands in for the engine's particles: ParticleSystem (Shuriken) and the legacy ParticleEmitter. State only.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public float startRotation;
		public bool playOnAwake = true;
		bool stopped;

		public bool isPlaying { get { return !stopped && playOnAwake; } }
		public void Play() { stopped = false; playOnAwake = true; }
		public void Stop() { stopped = true; }
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public float minSize = 0.1f;
		public float maxSize = 0.1f;
	}
}
