// Stands in for the Java class com.unity3d.player.UnityPlayer (reached through AndroidJavaClass): its current activity.
namespace com.unity3d.player
{
	public class UnityPlayer
	{
		// The activity handed to the other Java-side stand-ins; none of them looks inside it.
		public static readonly object currentActivity = new object();
	}
}
