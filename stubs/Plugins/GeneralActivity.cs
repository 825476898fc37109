// Stands in for the Java class com.Aldaza.General.GeneralActivity (reached through AndroidJavaClass):
// the loading icon and the web link. It logs what is asked; no page is opened.
using UnityEngine;

namespace com.Aldaza.General
{
	public class GeneralActivity
	{
		public static void LoadingScreenIcon(object activity)
		{
			Debug.Log("GeneralActivity: loading icon on");
		}

		public static void StopLoadingScreenIcon(object activity)
		{
			Debug.Log("GeneralActivity: loading icon off");
		}

		public static void WebLink(object activity, string sWebPage)
		{
			Debug.Log("GeneralActivity: WebLink would open " + sWebPage);
		}
	}
}
