using UnityEngine;

/// <summary>
/// Loads sLevelToLoad once fDelay seconds have built up from frame times, optionally playing a
/// movie at Start.
/// </summary>
public class DelayedLevelLoader : MonoBehaviour
{
	//PUBLIC MEMBERS
	public string 	sMobileLevelToLoad = string.Empty;	//the level to load at the end of our delay
	public float 	fDelay; //the amount of time to delay before fading to our level
	public string	MovieToPlay = string.Empty;

	//PRIVATE MEMBERS
	private string 	sLevelToLoad;
	private float 	fTotalTime = 0.0f;
	private bool 	bTimeExpired = false;
	
	void Awake()
	{	
		//make our lives easier by setting our level load
		sLevelToLoad = sMobileLevelToLoad;	
	}
	
	// Use this for initialization
	void Start()
	{
		//handle mobile movie playback
		if( MovieToPlay != string.Empty && MovieToPlay != null )
		{
			//off to iphone utils, shows the movie for us
			iPhoneUtils.PlayMovie( MovieToPlay, Color.black, iPhoneMovieControlMode.Hidden, iPhoneMovieScalingMode.AspectFill);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		//handle load
		if( bTimeExpired )
		{
			//if we're here, our delay has expired
			Debug.Log( "Start: " + sLevelToLoad );
			
			// Runs on every frame after expiry until the scene changes.
			Application.LoadLevel( sLevelToLoad );
		}
		else //handle the timer
		{
			fTotalTime += Time.deltaTime;
			// A delay of 0 or less expires on the first Update, and the load happens on the next
			// frame.
			bTimeExpired = fTotalTime >= fDelay;
		}
	}	
}
