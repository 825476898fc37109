// Not an engine type: the host's and the tests' hand on the device. Queues touches, keys, mouse clicks and typed
// text for the coming frames (Input takes one frame's worth each frame), and keeps the IMGUI texts of the last frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Device
	{
		internal class Frame
		{
			public List<Touch> touches = new List<Touch>();
			public List<KeyValuePair<KeyCode, bool>> keys = new List<KeyValuePair<KeyCode, bool>>();
			public bool? mouse;
			public Vector3 mousePosition;
			public string typed;
			public float wheel;
			public Vector2 wheelAt;
		}

		static readonly object gate = new object();
		static readonly List<Frame> pending = new List<Frame>();
		static readonly HashSet<int> down = new HashSet<int>(); // the fingers on the screen once the queued events are played

		// The IMGUI labels, boxes, buttons, toggles and text fields drawn in the last frame, in drawing order.
		public static List<string> GuiTexts = new List<string>();

		// A finger's event, in the first coming frame that has no news of that finger yet.
		public static void Touch(int fingerId, TouchPhase phase, Vector2 screenPos)
		{
			lock (gate)
			{
				At(f => !f.touches.Exists(t => t.fingerId == fingerId)).touches.Add(new Touch { fingerId = fingerId, phase = phase, position = screenPos });
				if (phase == TouchPhase.Ended || phase == TouchPhase.Canceled) down.Remove(fingerId);
				else down.Add(fingerId);
			}
		}

		// A key press: down in one frame, up in the next.
		public static void Key(KeyCode k)
		{
			lock (gate)
			{
				int i = pending.IndexOf(At(f => !f.keys.Exists(e => e.Key == k)));
				pending[i].keys.Add(new KeyValuePair<KeyCode, bool>(k, true));
				Get(i + 1).keys.Add(new KeyValuePair<KeyCode, bool>(k, false));
			}
		}

		// Mouse button 0 down at screenPos in one frame, up in the next (screen pixels, origin bottom left).
		public static void Click(Vector2 screenPos)
		{
			lock (gate)
			{
				int i = pending.IndexOf(At(f => f.mouse == null));
				pending[i].mouse = true;
				pending[i].mousePosition = screenPos;
				Get(i + 1).mouse = false;
				Get(i + 1).mousePosition = screenPos;
			}
		}

		// The mouse wheel turned by lines (positive down) with the mouse at screenPos (screen pixels, origin bottom left).
		public static void Scroll(Vector2 screenPos, float lines)
		{
			lock (gate)
			{
				Frame f = At(e => e.wheel == 0);
				f.wheel = lines;
				f.wheelAt = screenPos;
			}
		}

		// Types into the open on-screen keyboard and closes it as done; with none open, text becomes the text of the
		// IMGUI text field last clicked, in the coming frame.
		public static void Type(string text)
		{
			TouchScreenKeyboard k = TouchScreenKeyboard.open;
			if (k == null) { lock (gate) At(f => f.typed == null).typed = text; return; }
			k.text = text;
			k.done = true;
			k.active = false;
			TouchScreenKeyboard.open = null;
		}

		// Touches the visible object where the topmost camera that draws its layer shows it: a touch and a mouse click
		// at that point, down in one frame and up in the next, by a finger that is not down. False when no camera shows it.
		public static bool Tap(GameObject go)
		{
			Camera[] cams = Camera.allCameras;
			for (int i = cams.Length - 1; i >= 0; i--)
			{
				Vector3 p;
				if (!Shows(cams[i], go, out p)) continue;
				int finger = 0;
				lock (gate)
					while (down.Contains(finger)) finger++;
				Touch(finger, TouchPhase.Began, p);
				Touch(finger, TouchPhase.Ended, p);
				Click(p);
				return true;
			}
			Debug.Log("Device.Tap: no camera shows " + go.name);
			return false;
		}

		// Whether the camera draws the object's layer and has it (its collider's centre, else its position) on the screen, at p.
		public static bool Shows(Camera cam, GameObject go, out Vector3 p)
		{
			Collider c = go.GetComponent<Collider>();
			p = cam.WorldToScreenPoint(c != null ? c.bounds.center : go.transform.position);
			return (cam.cullingMask & (1 << go.layer)) != 0 && p.z >= 0 && cam.pixelRect.Contains(p);
		}

		internal static Frame Next()
		{
			lock (gate)
			{
				if (pending.Count == 0) return new Frame();
				Frame f = pending[0];
				pending.RemoveAt(0);
				return f;
			}
		}

		internal static void Clear()
		{
			lock (gate) { pending.Clear(); down.Clear(); }
			GuiTexts.Clear();
		}

		static Frame At(System.Predicate<Frame> free)
		{
			int i = pending.FindIndex(free);
			return i >= 0 ? pending[i] : Get(pending.Count);
		}

		static Frame Get(int i)
		{
			while (pending.Count <= i) pending.Add(new Frame());
			return pending[i];
		}
	}
}
