// Stands in for the engine's legacy Animation: AnimationState, AnimationClip, WrapMode, QueueMode. State only: a
// played state runs for its clip's length (looping ones, and clips of unknown length, until stopped); queued plays
// start once nothing else is playing.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Loop = 2 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 5 }

	public class AnimationClip : Object
	{
		public float length;
	}

	public class AnimationState
	{
		internal Animation owner;
		public readonly AnimationClip clip;
		public int layer;
		internal bool enabled;
		float speedNow = 1, timeAt, clockAt;

		internal AnimationState(Animation owner, AnimationClip clip) { this.owner = owner; this.clip = clip; }

		public string name { get { return clip.name; } }
		public float length { get { return clip.length; } }
		public float time
		{
			get { return enabled ? timeAt + (Time.time - clockAt) * speedNow : timeAt; }
			set { timeAt = value; clockAt = Time.time; }
		}
		public float speed
		{
			get { return speedNow; }
			set { time = time; speedNow = value; }
		}

		/// <summary>
		/// Looping is read only from the component's wrapMode, so every state of a component loops
		/// or none does.
		/// </summary>
		internal bool playing { get { return enabled && (length <= 0 || owner.wrapMode == WrapMode.Loop || Mathf.Abs(time) < length); } }

		internal void Start() { enabled = true; time = 0; }
		internal void Stop() { enabled = false; time = 0; }
	}

	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		[SerializeField] AnimationClip[] animations = new AnimationClip[0];
		public WrapMode wrapMode;
		List<AnimationState> states;
		readonly List<string> queued = new List<string>();

		// The states of this component (rebuilt for a copy made by Instantiate).
		List<AnimationState> States()
		{
			if (states == null || (states.Count > 0 && states[0].owner != this))
			{
				states = new List<AnimationState>();
				foreach (AnimationClip c in animations) if (c != null) states.Add(new AnimationState(this, c));
				queued.Clear();
			}
			if (clip != null && GetState(clip.name) == null) states.Add(new AnimationState(this, clip));
			// A queued name starts only when some member reads the states after playback has
			// ended, not on a frame tick as in Unity.
			if (queued.Count > 0 && !states.Exists(s => s.playing))
			{
				string next = queued[0];
				queued.RemoveAt(0);
				Play(next);
			}
			return states;
		}

		AnimationState GetState(string name) { return states.Find(s => s.name == name); }

		public AnimationState this[string name] { get { return States().Find(s => s.name == name); } }
		public bool isPlaying { get { return States().Exists(s => s.playing); } }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.playing; }
		public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s != null ? s.clip : null; }
		public IEnumerator GetEnumerator() { return States().GetEnumerator(); }

		public bool Play() { return clip != null && Play(clip.name); }

		// Starts the named state and stops the others.
		public bool Play(string name)
		{
			AnimationState state = this[name];
			if (state == null) { Debug.Log("The animation state " + name + " could not be played because it couldn't be found!"); return false; }
			// All other states stop whatever their layer, while Unity's default play mode stops
			// only the states in the same layer.
			foreach (AnimationState s in states) if (s != state) s.Stop();
			state.Start();
			return true;
		}

		/// <summary>
		/// fadeLength is ignored and the state switches at once, while Unity blends the weights
		/// over fadeLength seconds.
		/// </summary>
		public void CrossFade(string name, float fadeLength) { Play(name); }
		public void CrossFadeQueued(string name, float fadeLength) { PlayQueued(name); }

		public void PlayQueued(string name, QueueMode mode = QueueMode.CompleteOthers)
		{
			if (mode == QueueMode.PlayNow || !isPlaying) Play(name);
			else queued.Add(name);
		}

		public void Stop() { foreach (AnimationState s in States()) s.Stop(); queued.Clear(); }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) s.Stop(); }
	}
}
