// Stands in for the Java class com.prime31.EtceteraPlugin (reached through AndroidJavaClass): the busy spinner.
using UnityEngine;

namespace com.prime31
{
	public class EtceteraPlugin
	{
		public static void showActivityView() { Debug.Log("EtceteraPlugin: showActivityView"); }
		public static void hideActivityView() { Debug.Log("EtceteraPlugin: hideActivityView"); }
	}
}
