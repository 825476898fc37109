/*
 * Forwards purchase requests to a Java purchase class on Android. The constructor attaches the
 * thread to the JVM, passes Unity's current activity to the class's static Init, and then fetches
 * the instance that later purchases use.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class IAP 
{
	[DllImport ("__Internal")]
	private static extern void Purchase( string sItemID );

	AndroidJavaClass cls_UnityPlayer;
	AndroidJavaObject obj_Activity;
	
	AndroidJavaClass cls_IAP;
	AndroidJavaObject obj_IAP;
	
	public IAP() 
	{
		JavaVM.AttachCurrentThread ();
		
		cls_UnityPlayer = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
		obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		
		cls_IAP = new AndroidJavaClass("com.Aldaza.IAP.IAPActivity");
		cls_IAP.CallStatic( "Init", obj_Activity );
	
		Debug.Log ("Gettin the Data");
		obj_IAP = cls_IAP.CallStatic<AndroidJavaObject>( "getIAPInstance" );
	}
	
	public void IAPPurchase( string sIAPID )
	{
		StartPurchase( sIAPID );
	}
	
	private void StartPurchase( string sIAPID )
	{
		// If no instance was returned, purchase requests do nothing.
		if (null != obj_IAP)
			obj_IAP.Call( "InitPurchase", sIAPID );
	}
}
