// Stands in for the engine's mobile-only types: the on-screen keyboard (TouchScreenKeyboard, answered by Device.Type)
// and the legacy iPhoneUtils movie player with its enums (a movie is only logged).
namespace UnityEngine
{
	public class TouchScreenKeyboard
	{
		internal static TouchScreenKeyboard open; // the keyboard on screen, if any

		public string text;
		public bool done;
		public bool active;

		TouchScreenKeyboard(string text) { this.text = text; active = true; }

		// Shows the keyboard with text as its starting text; the device's typing ends it.
		public static TouchScreenKeyboard Open(string text)
		{
			if (open != null) open.active = false;
			return open = new TouchScreenKeyboard(text);
		}
	}

	public enum iPhoneMovieControlMode { Hidden = 3 }
	public enum iPhoneMovieScalingMode { AspectFill = 2 }

	public static class iPhoneUtils
	{
		public static void PlayMovie(string path, Color bgColor, iPhoneMovieControlMode controlMode, iPhoneMovieScalingMode scalingMode)
		{
			Debug.Log("iPhoneUtils.PlayMovie " + path + " (not shown)");
		}
	}
}
