// Stands in for the engine's Input (touches, keys, mouse), Touch, TouchPhase and KeyCode. Fed only by Device:
// each frame takes what Device queued for it; a finger held with no news stays as a Stationary touch.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public float deltaTime;
		public TouchPhase phase;
	}

	public enum KeyCode
	{
		None = 0, Plus = 43, Minus = 45,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
	}

	public static class Input
	{
		static Touch[] current = new Touch[0];
		static readonly Dictionary<int, Touch> held = new Dictionary<int, Touch>();
		static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
		static bool mouseHeld, mouseUp;
		internal static string typed; // this frame's typing, the mouse wheel's lines and where (for GUI)
		internal static float wheel;
		internal static Vector2 wheelAt;

		public static Vector3 mousePosition { get; private set; }
		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		public static int touchCount { get { return current.Length; } }
		public static Touch GetTouch(int index) { return current[index]; }
		public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
		/// <summary>
		/// Only button 0 is tracked, so other buttons always read false here, while Unity also
		/// reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

		internal static void Reset()
		{
			current = new Touch[0];
			held.Clear(); keysHeld.Clear(); keysUp.Clear();
			mouseHeld = mouseUp = false;
			mousePosition = Vector3.zero;
			Device.Clear();
			TouchScreenKeyboard.open = null;
			GUI.focus = default(Rect);
		}

		// Takes this frame's events from Device.
		internal static void BeginFrame()
		{
			Device.Frame frame = Device.Next();
			keysUp.Clear();
			mouseUp = false;
			typed = frame.typed; wheel = frame.wheel; wheelAt = frame.wheelAt;
			foreach (KeyValuePair<KeyCode, bool> k in frame.keys)
			{
				if (k.Value) keysHeld.Add(k.Key);
				else { keysUp.Add(k.Key); keysHeld.Remove(k.Key); }
			}
			if (frame.mouse != null)
			{
				mousePosition = frame.mousePosition;
				if (frame.mouse.Value) mouseHeld = true;
				else { mouseUp = true; mouseHeld = false; }
			}
			List<Touch> list = new List<Touch>();
			foreach (int id in new List<int>(held.Keys))
			{
				if (frame.touches.Exists(t => t.fingerId == id)) continue;
				Touch still = held[id];
				still.phase = TouchPhase.Stationary;
				still.deltaPosition = Vector2.zero;
				still.deltaTime = Time.deltaTime;
				held[id] = still;
				list.Add(still);
			}
			foreach (Touch news in frame.touches)
			{
				Touch t = news;
				Touch before;
				t.deltaPosition = held.TryGetValue(t.fingerId, out before) && t.phase != TouchPhase.Began ? t.position - before.position : Vector2.zero;
				t.deltaTime = Time.deltaTime;
				if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) held.Remove(t.fingerId);
				else held[t.fingerId] = t;
				list.Add(t);
			}
			current = list.ToArray();
		}
	}
}
