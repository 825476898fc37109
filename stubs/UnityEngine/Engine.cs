// Not an engine type: the frame loop that the engine runs, and the hand the host and tests have on it.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();
		static string resourcesPath;

		// Exceptions thrown by game code (logged, and the frame goes on, as in the engine). Cleared by Reset.
		public static readonly List<Exception> Errors = new List<Exception>();
		public static IEnumerable<GameObject> AllGameObjects { get { return Scene.objects.Where(g => !g.destroyed).ToArray(); } }

		public static string ResourcesPath
		{
			get { return resourcesPath ?? (resourcesPath = FindResources(Directory.GetCurrentDirectory()) ?? FindResources(AppContext.BaseDirectory)); }
			set { resourcesPath = value; Resources.Clear(); }
		}
		static string FindResources(string dir)
		{
			for (DirectoryInfo d = new DirectoryInfo(dir); d != null; d = d.Parent)
				if (File.Exists(Path.Combine(d.FullName, "Resources", "placeholders.txt"))) return Path.Combine(d.FullName, "Resources");
			return null;
		}

		public static void Post(Action a) { posted.Enqueue(a); }
		// Requests in flight: the next frame waits for them (10 s at most), so a reply lands on the next frame
		// however fast simulated time runs.
		public static void Track(Task t) { lock (inFlight) inFlight.Add(t); }
		static readonly List<Task> inFlight = new List<Task>();
		public static void RegisterScene(string name, Action build) { Scene.scenes[name] = build; }

		public static void RunFrames(int n) { for (int i = 0; i < n; i++) RunFrame(); }
		public static void RunSeconds(float s) { RunFrames(Math.Max(1, (int)Math.Round(s / Time.FrameSeconds))); }

		public static void RunFrame()
		{
			Scene.inFrame = true;
			try
			{
				Time.frameDelta = Time.FrameSeconds * Time.timeScale;
				Task[] waiting;
				lock (inFlight) { waiting = inFlight.ToArray(); inFlight.Clear(); }
				Task.WhenAll(waiting).Wait(10000);
				while (posted.TryDequeue(out Action a))
					try { a(); } catch (Exception e) { Debug.LogException(e); }
				Input.BeginFrame();
				Scene.AwakeAll();
				Scene.StartAll();
				while (Time.fixedNow <= Time.now + 1e-5f && Time.fixedDeltaTime > 0f)
				{
					Time.inFixed = true;
					try
					{
						Scene.Broadcast("FixedUpdate");
						Physics.Step(Time.fixedDeltaTime);
						Coroutines.Run(Coroutines.FixedPhase);
					}
					finally { Time.inFixed = false; }
					Time.fixedNow += Time.fixedDeltaTime;
				}
				Scene.Broadcast("Update");
				Coroutines.Run(Coroutines.UpdatePhase);
				Scene.Broadcast("LateUpdate");
				GUI.BeginFrame();
				Scene.Broadcast("OnGUI");
				GUI.EndFrame();
				Coroutines.Run(Coroutines.EndOfFramePhase);
				Scene.DestroyDue();
				Scene.LoadPending();
				Scene.Compact();
			}
			finally
			{
				Scene.inFrame = false;
				Time.frames++;
				Time.now += Time.frameDelta;
				Time.realtime += Time.FrameSeconds;
			}
		}

		// Back to a blank engine for the next test: no objects, time 0, no pending work, PlayerPrefs read again.
		public static void Reset()
		{
			foreach (GameObject g in Scene.objects) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
			Scene.Clear();
			Coroutines.Clear();
			Input.Reset();
			Physics.Reset();
			while (posted.TryDequeue(out _)) { }
			Time.Reset();
			PlayerPrefs.Reload();
			Resources.Clear();
			Random.Reset();
			lock (Errors) Errors.Clear();
		}
	}

	// The live objects and behaviours in creation order, and their life cycle.
	static class Scene
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<(string name, bool additive, AsyncOperation op)> pendingLoads = new List<(string, bool, AsyncOperation)>();
		internal static int templateDepth, deferDepth;
		internal static bool inFrame, forceAwake;

		// Awake is called at once inside a frame; for objects the host makes between frames, at the next frame's
		// start; for a scene being built, when its builder is done (its fields are set by then).
		static bool Defer { get { return deferDepth > 0 || (!inFrame && !forceAwake); } }

		// Instantiate wakes its copy at once, as the engine does, unless a scene is being built.
		internal static void Awake(MonoBehaviour mb, bool instantiated = false)
		{
			if (mb.awoken || mb.destroyed || !mb.gameObject.activeNow || (instantiated ? deferDepth > 0 : Defer)) return;
			mb.awoken = true;
			Messages.Call(mb, "Awake");
			Refresh(mb);
		}

		// Sends OnEnable or OnDisable when the behaviour's live state changes.
		internal static void Refresh(MonoBehaviour mb)
		{
			bool now = mb.awoken && !mb.destroyed && mb.gameObject.activeNow && mb.isEnabled;
			if (now == mb.live) return;
			mb.live = now;
			Messages.Call(mb, now ? "OnEnable" : "OnDisable");
		}

		internal static void AwakeAll() { foreach (MonoBehaviour mb in behaviours.ToArray()) Awake(mb); }

		// Start once, in creation order, before the first Update; behaviours made during Start get theirs too.
		internal static void StartAll()
		{
			for (bool any = true; any;)
			{
				any = false;
				foreach (MonoBehaviour mb in behaviours.ToArray())
				{
					if (!mb.live || mb.started) continue;
					mb.started = any = true;
					if (Messages.Invoke(mb, "Start", null, out _) is System.Collections.IEnumerator e) mb.StartCoroutine(e);
				}
			}
		}

		internal static void Broadcast(string message)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.live && mb.started) Messages.Call(mb, message);
		}

		internal static void DestroyNow(Object obj, bool immediate)
		{
			if (!obj) return;
			if (obj is GameObject go)
			{
				foreach (Transform c in go.transform.children.ToArray()) DestroyNow(c.gameObject, immediate);
				foreach (Component c in go.components.ToArray()) Kill(c);
				go.destroyed = true;
				go.transform.SetParentRaw(null);
			}
			else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the game object instead.");
			else if (obj is Component comp) { Kill(comp); comp.gameObject.components.Remove(comp); }
			else obj.destroyed = true;
		}
		static void Kill(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				mb.StopAllCoroutines();
				if (mb.live) { mb.live = false; Messages.Call(mb, "OnDisable"); }
				if (mb.awoken) Messages.Call(mb, "OnDestroy");
			}
			c.destroyed = true;
		}

		internal static void DestroyDue()
		{
			for (int pass = 0; pass < 10 && pendingDestroy.Count > 0; pass++)
			{
				KeyValuePair<Object, float>[] due = pendingDestroy.Where(p => p.Value <= Time.time).ToArray();
				if (due.Length == 0) break;
				pendingDestroy.RemoveAll(p => p.Value <= Time.time);
				foreach (KeyValuePair<Object, float> p in due) DestroyNow(p.Key, false);
			}
		}

		internal static AsyncOperation RequestLoad(string name, bool additive)
		{
			AsyncOperation op = new AsyncOperation();
			if (!inFrame) Load(name, additive, op);
			else
			{
				if (!additive) pendingLoads.RemoveAll(l => !l.additive);
				pendingLoads.Add((name, additive, op));
			}
			return op;
		}
		internal static void LoadPending()
		{
			var loads = pendingLoads.ToArray();
			pendingLoads.Clear();
			foreach (var l in loads) Load(l.name, l.additive, l.op);
		}
		static void Load(string name, bool additive, AsyncOperation op)
		{
			if (!scenes.TryGetValue(name, out Action build)) { op.isDone = true; Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings."); return; }
			if (!additive)
			{
				foreach (GameObject g in objects.ToArray())
					if (!g.destroyed && g.transform.parent == null && !g.keepOnLoad) DestroyNow(g, true);
			}
			deferDepth++;
			try { build(); }
			catch (Exception e) { Debug.LogException(e); }
			finally { deferDepth--; }
			forceAwake = true;
			try { AwakeAll(); } finally { forceAwake = false; }
			op.isDone = true;
		}

		internal static void Compact()
		{
			objects.RemoveAll(g => g.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			Coroutines.Compact();
		}

		internal static void Clear()
		{
			objects.Clear();
			behaviours.Clear();
			pendingDestroy.Clear();
			pendingLoads.Clear();
			templateDepth = deferDepth = 0;
		}
	}
}
