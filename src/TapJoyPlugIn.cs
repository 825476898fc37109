/*
 * Wraps an Android Java SDK through Unity's JNI bridge. The constructor attaches the thread to the
 * JVM, turns on SDK logging, gets the Unity player's current activity, requests a connection with
 * the app ID and secret, and stores the resulting connect instance. Each public wrapper first
 * checks that this stored instance is non-null, then forwards a call by Java method name. Wrappers
 * that return a value fall back to "NoConnect" or 0 when there is no instance. CheckPoints relays
 * a server response string to the static CheckTapPoint event.
 */
using UnityEngine;

public class TapJoyPlugIn
{
	public static event CheckPointsEventHandler CheckTapPoint;

	//constant strings
	public const string sSuccess = "Success";
	
	//Private members
	AndroidJavaClass tapjoyConnect = null;
	AndroidJavaClass tapjoyLog = null;
	AndroidJavaClass jc = null;
	AndroidJavaObject currentActivity = null;
	AndroidJavaObject tapjoyConnectInstance = null;	
	string sError = null;
	
	public delegate void CheckPointsEventHandler( string sServerResponse );
		
	/// <summary>
	/// The steps run in order: the thread must be attached before any AndroidJavaClass is used, and
	/// the activity must be fetched before the connect request, which takes it as an argument.
	/// </summary>
	public TapJoyPlugIn( string sAppID, string sSecret )
	{
		//attach the activity		
		JavaVM.AttachCurrentThread()	;

		//set the log, disable this for production
		tapjoyLog = new AndroidJavaClass( "com.tapjoy.TapjoyLog" );
		tapjoyLog.CallStatic( "enableLogging", true  );	

		//get the current activity
		jc = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
		currentActivity = jc.GetStatic<AndroidJavaObject>( "currentActivity" ); 

		//connect to tapjoy service	
		tapjoyConnect = new AndroidJavaClass( "com.tapjoy.TapjoyConnect" );		
		tapjoyConnect.CallStatic( "requestTapjoyConnect", currentActivity, sAppID, sSecret );		
		// The instance is read after the connect request; if this yields null, every guarded
		// wrapper below does nothing.
		tapjoyConnectInstance = tapjoyConnect.CallStatic<AndroidJavaObject>( "getTapjoyConnectInstance" ); 		
	}
	
	/// <summary>
	/// The event is static, so a response passed to any instance reaches every subscriber; with no
	/// subscribers the response is dropped.
	/// </summary>
	public void CheckPoints( string sServerResponse )
	{
		//if a listener has been registered, call the event
		if( null != CheckTapPoint )
		{	
			Debug.Log( "Got that response" );
			CheckTapPoint( sServerResponse );
		}	
	}
	
	//Methods with wrapers for plugin method calls
	public void SetUserID( string sInfor )
	{
		if( CanUseTapJoyPlugInOnAndroid() )
		{	
			tapjoyConnectInstance.Call( "setUserID", sInfor );							
		}			
	}	
	public void ShowOffers()
	{   
		if( CanUseTapJoyPlugInOnAndroid() )
		{	
			tapjoyConnectInstance.Call( "showOffers" );							
		}		
	}	
	public void ShowOffersFree(string sCurrencyID)
	{
		if( CanUseTapJoyPlugInOnAndroid() )
		{	
			tapjoyConnectInstance.Call( "showOffers" );							
		}
	}	
	public void GetFeaturedApps()
	{   
		if( CanUseTapJoyPlugInOnAndroid() )
		{	
			tapjoyConnectInstance.Call( "getFeaturedApp" );								
		}
	}		
	public void ShowFeaturedApp()
	{
		if( CanUseTapJoyPlugInOnAndroid() )
		{	
			tapjoyConnectInstance.Call( "showFeaturedAppFullScreenAd" );							
		}
	}
	/// <summary>
	/// Returns 0 without making any Java call.
	/// </summary>
	public int GetFeaturedAppStatus()
	{
		int nRV = 0;		

		return nRV;
	}
	public void GetTapPoints()
	{   
		if( CanUseTapJoyPlugInOnAndroid() )
		{	
			tapjoyConnectInstance.Call( "getTapPoints" );							
		}
	}
	public void SpendTapPoints( int nTapPoints )
	{
		if( CanUseTapJoyPlugInOnAndroid() )
		{	
			tapjoyConnectInstance.Call( "spendTapPoints", nTapPoints );							
		}	
	}	
	public void AwardTapPoints( int nAwardedTapPoints )
	{
		if( CanUseTapJoyPlugInOnAndroid() )
		{	
			tapjoyConnectInstance.Call( "awardTapPoints" , nAwardedTapPoints );							
		}
	}
	public void ActionComplete(string sActionID)
	{
		if( CanUseTapJoyPlugInOnAndroid() )
		{	
			tapjoyConnectInstance.Call( "actionComplete" , sActionID );							
		}
	}
	public void SetBannerAd( int nHeight)
	{
		if( CanUseTapJoyPlugInOnAndroid() )
		{	
			// The position is set first, with x fixed at 0 and y taken from nHeight, and only then
			// is the display ad requested.
			tapjoyConnectInstance.Call( "setBannerAdPosition" , 0, nHeight );	
						
			tapjoyConnectInstance.Call( "getDisplayAd" );	
		}		
	}
	public void ConnectVirtualGoods()
	{
		if( CanUseTapJoyPlugInOnAndroid() )
		{	
			tapjoyConnectInstance.Call( "TJCVGConnection" );	
		}		
	}
	
	/// <summary>
	/// Returns the Java string unchanged; "NoConnect" is returned only when no connect instance
	/// exists.
	/// </summary>
	public string GetItemsVirtualGoods()
	{
		if( CanUseTapJoyPlugInOnAndroid() )
		{	
			return tapjoyConnectInstance.Call<string>( "VCStoreItemsFromServer" );	
							       			
		}	
		
		return "NoConnect";		
	}
	
	public string GetPurchasedItemsVirtualGoods()
	{
		if( CanUseTapJoyPlugInOnAndroid() )
		{	
			return tapjoyConnectInstance.Call<string>( "VCPurchasedItemsFromServer" );												
		}	
		
		return "NoConnect";		
	}
	
	public string BuyVGItem( string theitemID )
	{
		if( CanUseTapJoyPlugInOnAndroid() )
		{	
			tapjoyConnectInstance.Call<string>( "buyVGFromServer", theitemID );	
		}	
		
		return "NoConnect";		
	}
	public int GetCurrentPoints()
	{
		if( CanUseTapJoyPlugInOnAndroid() )
		{	
			// A missing instance also gives 0, so callers can't tell that case apart from a real
			// total of 0.
			return tapjoyConnectInstance.Call<int>( "getTapPointsTotal" );							       			
		}	
		
		return 0;		
	}	
	//Utility Functions
	bool CanUseTapJoyPlugInOnAndroid()
	{
		bool bRV = null != tapjoyConnectInstance;			
	
		return bRV;	
	}	
	
}
