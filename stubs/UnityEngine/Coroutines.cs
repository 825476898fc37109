// Stands in for the engine's coroutine scheduler and message dispatch: yield instructions, Coroutine,
// AsyncOperation, and the calls by name (any visibility) of Awake, Start, Update, SendMessage and the like.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string byName;
		internal object wait;
		internal int frame;
		internal float until;
		internal bool done;
	}

	static class Coroutines
	{
		internal const int UpdatePhase = 0, FixedPhase = 1, EndOfFramePhase = 2;
		internal static readonly List<Coroutine> running = new List<Coroutine>();
		internal class Repeat { internal MonoBehaviour owner; internal string method; internal float next, rate; }
		internal static readonly List<Repeat> invokes = new List<Repeat>();
		static readonly Dictionary<Type, MemberInfo> isDoneMembers = new Dictionary<Type, MemberInfo>();

		// Runs the routine at once up to its first yield, as the engine does.
		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string byName)
		{
			if (!owner.gameObject.activeNow) { Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!"); return null; }
			Coroutine co = new Coroutine { owner = owner, routine = routine, byName = byName };
			running.Add(co);
			Step(co);
			return co;
		}

		internal static void Stop(MonoBehaviour owner, string byName)
		{
			foreach (Coroutine co in running)
				if (co.owner == owner && (byName == null || co.byName == byName)) co.done = true;
		}

		static void Step(Coroutine co)
		{
			if (co.done) return;
			if (co.owner.destroyed || !co.owner.gameObject.activeNow) { co.done = true; return; }
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (co.done) return;
			if (!more) { Finish(co); return; }
			co.wait = co.routine.Current;
			co.frame = Scene.inFrame ? Time.frameCount : Time.frameCount - 1;
			if (co.wait is WaitForSeconds w) co.until = Time.time + w.seconds;
		}

		// A coroutine waiting on this one goes on at once.
		static void Finish(Coroutine co)
		{
			co.done = true;
			foreach (Coroutine w in running.ToArray())
				if (!w.done && ReferenceEquals(w.wait, co)) Step(w);
		}

		internal static void Run(int phase)
		{
			foreach (Coroutine co in running.ToArray())
				if (!co.done && Ready(co, phase)) Step(co);
			if (phase != UpdatePhase) return;
			foreach (Repeat r in invokes.ToArray())
			{
				if (!r.owner) { invokes.Remove(r); continue; }
				if (Time.time < r.next || !r.owner.gameObject.activeNow) continue;
				Messages.Call(r.owner, r.method);
				// A repeat rate of zero or less calls the method once and then drops it here,
				// while current Unity versions throw when InvokeRepeating gets such a rate.
				if (r.rate > 0f) r.next += r.rate; else invokes.Remove(r);
			}
		}

		static bool Ready(Coroutine co, int phase)
		{
			object w = co.wait;
			if (w is WaitForFixedUpdate) return phase == FixedPhase;
			if (w is WaitForEndOfFrame) return phase == EndOfFramePhase;
			if (phase != UpdatePhase) return false;
			if (w is Coroutine c) return c.done;
			if (w is AsyncOperation a) return a.isDone;
			if (w is WaitForSeconds) return Time.frameCount > co.frame && Time.time >= co.until;
			if (w != null && IsDone(w) is bool d) return d;
			return Time.frameCount > co.frame;
		}

		// Anything with a bool isDone (WWW) is waited for; anything else waits one frame.
		static bool? IsDone(object o)
		{
			Type t = o.GetType();
			if (!isDoneMembers.TryGetValue(t, out MemberInfo m))
			{
				m = (MemberInfo)t.GetProperty("isDone", typeof(bool)) ?? t.GetField("isDone");
				isDoneMembers[t] = m;
			}
			if (m is PropertyInfo p) return (bool)p.GetValue(o);
			if (m is FieldInfo f && f.FieldType == typeof(bool)) return (bool)f.GetValue(o);
			return null;
		}

		internal static void Clear() { running.Clear(); invokes.Clear(); }
		internal static void Compact() { running.RemoveAll(c => c.done); }
	}

	static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		// [0]: the method without parameters, [1]: the one with one parameter; looked up through the base classes.
		static MethodInfo[] Find(Type type, string name)
		{
			if (cache.TryGetValue((type, name), out MethodInfo[] found)) return found;
			found = new MethodInfo[2];
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(Flags))
				{
					int n = m.GetParameters().Length;
					if (m.Name == name && n < 2 && found[n] == null) found[n] = m;
				}
			return cache[(type, name)] = found;
		}

		internal static object Invoke(MonoBehaviour mb, string name, object arg, out bool found)
		{
			MethodInfo[] m = Find(mb.GetType(), name);
			MethodInfo method = arg != null ? m[1] ?? m[0] : m[0] ?? m[1];
			found = method != null;
			if (method == null) return null;
			try
			{
				ParameterInfo[] ps = method.GetParameters();
				if (ps.Length == 0) return method.Invoke(mb, null);
				Type p = ps[0].ParameterType;
				if (arg != null && !p.IsInstanceOfType(arg)) arg = Convert.ChangeType(arg, p);
				return method.Invoke(mb, new[] { arg ?? (p.IsValueType ? Activator.CreateInstance(p) : null) });
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			catch (Exception e) when (e is ArgumentException || e is InvalidCastException) { Debug.LogError("Failed to call function " + name + " of class " + mb.GetType().Name + ": " + e.Message); }
			return null;
		}

		internal static bool Call(MonoBehaviour mb, string name, object arg = null)
		{
			Invoke(mb, name, arg, out bool found);
			return found;
		}
	}
}
