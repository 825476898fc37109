/*
 * Static bridges to Android: each method gets Unity's current activity and passes it to a static
 * method of a Java activity class, to show or hide a loading icon or to open a web page.
 */
using UnityEngine;

public class GeneralPlugins 
{
	/// <summary>
	/// Reassigned on every call, so these only hold the handles from the most recent call.
	/// </summary>
	private static AndroidJavaClass cls_UnityPlayer;
	private static AndroidJavaObject obj_Activity;
	private static AndroidJavaClass cls_Load;
	private static AndroidJavaObject obj_Load;
	
	public static void StartLoadIcon()
	{
        JavaVM.AttachCurrentThread();
        cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		cls_Load = new AndroidJavaClass("com.Aldaza.General.GeneralActivity");
		cls_Load.CallStatic("LoadingScreenIcon", obj_Activity);
	}
	
	public static void StopLoadIcon()
	{
		JavaVM.AttachCurrentThread();
        cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		cls_Load = new AndroidJavaClass("com.Aldaza.General.GeneralActivity");
		cls_Load.CallStatic("StopLoadingScreenIcon", obj_Activity);		
	}
	
	public static void LoadWebPage(string sWebPage)
	{
		JavaVM.AttachCurrentThread();
        cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		cls_Load = new AndroidJavaClass("com.Aldaza.General.GeneralActivity");
		// The page string is passed as the second argument, after the activity.
		cls_Load.CallStatic("WebLink", obj_Activity, sWebPage);	
	}
}
