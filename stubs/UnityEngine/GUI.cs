// Stands in for the engine's immediate-mode GUI (GUI) as the debug console uses it: controls are recorded each frame
// into Device.GuiTexts, and a Button or Toggle answers to a Device.Click inside its Rect (on the release). A scroll view
// under the mouse wheel (Device.Scroll) scrolls; the text field last clicked takes the text of Device.Type.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		static readonly List<string> drawn = new List<string>();
		static readonly Stack<(Vector2 origin, Rect clip)> views = new Stack<(Vector2, Rect)>(); // open scroll views, on screen
		internal static Rect focus; // the text field last clicked, on screen

		internal static void BeginFrame() { drawn.Clear(); views.Clear(); }

		internal static void EndFrame()
		{
			Device.GuiTexts.Clear();
			Device.GuiTexts.AddRange(drawn);
			Renderer.UpdateVisibility(); // the end of the frame is where the engine renders
		}

		public static void Label(Rect position, string text) { drawn.Add(text); }
		public static void Box(Rect position, string text) { drawn.Add(text); }

		public static string TextField(Rect position, string text)
		{
			if (Clicked(position)) focus = ToScreen(position);
			if (Input.typed != null && ToScreen(position).Equals(focus)) text = Input.typed;
			drawn.Add(text);
			return text;
		}

		public static bool Button(Rect position, string text)
		{
			drawn.Add(text);
			return Clicked(position);
		}

		public static bool Toggle(Rect position, bool value, string text)
		{
			drawn.Add(text);
			return Clicked(position) ? !value : value;
		}

		// Controls inside are placed relative to position, moved by the scroll offset, and answer only inside it.
		// The mouse wheel over it scrolls it 20 pixels a line, within viewRect.
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical)
		{
			Rect outer = ToScreen(position);
			if (Input.wheel != 0 && outer.Contains(new Vector2(Input.wheelAt.x, Screen.height - Input.wheelAt.y)))
				scrollPosition.y = Mathf.Clamp(scrollPosition.y + Input.wheel * 20, 0, Mathf.Max(0, viewRect.height - position.height));
			views.Push((new Vector2(outer.x - scrollPosition.x, outer.y - scrollPosition.y), outer));
			return scrollPosition;
		}

		public static void EndScrollView() { if (views.Count > 0) views.Pop(); }

		static Rect ToScreen(Rect r)
		{
			if (views.Count == 0) return r;
			Vector2 o = views.Peek().origin;
			return new Rect(r.x + o.x, r.y + o.y, r.width, r.height);
		}

		// The mouse went up this frame inside the control (GUI y runs down from the top of the screen).
		static bool Clicked(Rect position)
		{
			if (!Input.GetMouseButtonUp(0)) return false;
			Vector2 m = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			foreach (var v in views)
				if (!v.clip.Contains(m)) return false;
			return ToScreen(position).Contains(m);
		}
	}
}
