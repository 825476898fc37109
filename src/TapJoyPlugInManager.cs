using UnityEngine;

/// <summary>
/// Keeps one TapJoyPlugIn alive across scene loads and exposes it through Instance.
/// </summary>
public class TapJoyPlugInManager : MonoBehaviour
{
	public static event CheckPointsEventHandler evnt_CheckTapPoints;
	public delegate void CheckPointsEventHandler( string sServerResponse );
	
	//these are all the prvoded ids for the achievements, insert into the Send functions
	//to reward from tap joy achievements
	public const string sDefeatBoss = "YOUR_DEFEAT_BOSS_ACTION_ID";
	public const string sReachLevel = "YOUR_REACH_LEVEL_ACTION_ID";
	public const string sCompleteMission = "YOUR_COMPLETE_MISSION_ACTION_ID";
	
	//innstance
	static TapJoyPlugIn theInstance = null;
	
	//Private Members
	//consts
	#region CONSTS
	const string sAppID = "YOUR_TAPJOY_APP_ID";
	const string sSecretKey = "YOUR_TAPJOY_SECRET_KEY";
	#endregion
	
	/// <summary>
	/// Creates the plugin on first access if Awake has not run yet, and sets the user ID again on
	/// every access.
	/// </summary>
	public static TapJoyPlugIn Instance
	{
		get
		{	
			if( null == theInstance )
			{
				theInstance = new TapJoyPlugIn( sAppID, sSecretKey );
				theInstance.SetUserID( DeviceTokenHolder.GetUUID() );
				
				theInstance.GetFeaturedApps();
			}		
			
			theInstance.SetUserID( DeviceTokenHolder.GetUUID() );
			
			return theInstance;
		}	
	}
	
	/// <summary>
	/// Forwards a server response to evnt_CheckTapPoints only when a listener exists.
	/// </summary>
	public void CheckPoints( string sServerResponse )
	{
		//if a listener has been registered, call the event
		if( null != evnt_CheckTapPoints )
		{
			evnt_CheckTapPoints( sServerResponse );
		}	
	}
	
	#region  MONO_BEHAVIOUR
	/// <summary>
	/// Builds a new plugin even if Instance already created one, replacing the earlier object.
	/// </summary>
	void Awake()
	{
		//you only need one of these laying around, i also dont want it deleted when we change scene
		DontDestroyOnLoad( this );	
		
		//create the instance
		theInstance = new TapJoyPlugIn( sAppID, sSecretKey );
		
		theInstance.SetUserID( DeviceTokenHolder.GetUUID() );
		theInstance.GetFeaturedApps();
	
	}
	
	void OnEnable()
	{
		// OnDisable removes the same method, so enabling and disabling in pairs leaves one
		// subscription.
		evnt_CheckTapPoints += new CheckPointsEventHandler( CheckTapPoints );
	}
	
	void OnDisable()
	{
		evnt_CheckTapPoints -= new CheckPointsEventHandler( CheckTapPoints );
	}
	#endregion  MONO_BEHAVIOUR
	
	
	void CheckTapPoints( string sServerMessage )
	{
	}   
	
}
