// Stands in for the engine's audio: AudioSource and AudioClip hold their state, nothing is heard. A source plays for
// its clip's length (a blank clip has none) or, looping, until stopped.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool loop;
		public bool mute;
		bool playing;
		float started;

		public bool isPlaying
		{
			get { return playing && clip != null && (loop || (Time.time - started) * Mathf.Abs(pitch) < clip.length); }
		}

		public void Play() { playing = true; started = Time.time; }
		public void Stop() { playing = false; }
	}

	public class AudioClip : Object
	{
		public float length;
	}
}
