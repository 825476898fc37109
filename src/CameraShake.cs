using UnityEngine;
using System.Collections;

/// <summary>
/// Shakes the attached transform around its current position and undoes each offset before applying
/// the next.
/// </summary>
public class CameraShake : MonoBehaviour
{
	private struct sShakeData
	{
		public float fShakeTime;
		public float fShakeIntensityMin, fShakeIntensityMax, fShakeScalar, fShakeDecrementStep;
	}
	private const float DEFAULT_SHAKE_TIME_INIT = 0.0f;
	private const float DEFAULT_SHAKE_INTEN_INIT = 0.0f;

	public float DEFAULT_SHAKE_DUR = 4.0f;
	public float DEFAULT_SHAKE_INTENSITY = 0.1f;

	private Vector3 vShakeVal = Vector3.zero;

	//singleton
	public static CameraShake instance = null;

	// Use this for initialization
	void OnEnable ()
	{
		instance = this;
	}
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if( Input.GetKeyUp( KeyCode.G ) )
		{
			DoCameraShake( DEFAULT_SHAKE_DUR, DEFAULT_SHAKE_INTENSITY );
		}
		else if( Input.GetKeyUp( KeyCode.H ) )
		{
			KillCameraShake();
		}		
	}
	
	void FixedUpdate()
	{
	
	}
	
	/// <summary>
	/// The scalar falls linearly from 1 to 0 over the duration, so the shake fades out.
	/// </summary>
	IEnumerator HandleCameraShakeLogic( sShakeData pData )
	{
		float fShakeTime = pData.fShakeTime;
		float fShakeIntensityMin = pData.fShakeIntensityMin;
		float fShakeIntensityMax = pData.fShakeIntensityMax;
		float fShakeScalar = pData.fShakeScalar;
		float fShakeDecrementStep = pData.fShakeDecrementStep;
		
		while( true )
		{
			//decrement the shake time, and also the shake value accordingly
			if( fShakeTime >= 0.0f )
			{
				float fDeltaTime = Time.deltaTime;
				fShakeTime -= fDeltaTime;
				fShakeScalar -= (fDeltaTime * fShakeDecrementStep);
			}
			
			//move the camera back to fit in with the rest of the random numbers
			transform.position -= vShakeVal;
			
			//if we are within shake duration
			if( fShakeTime > 0.0f )
			{
				//define our wiggle vector
				vShakeVal =  Random.insideUnitSphere * Random.Range( fShakeIntensityMin, fShakeIntensityMax ) * fShakeScalar;
			
				//wiggle it up 
				transform.position += vShakeVal;
			}
			else //if we're no longer in the shake duration, our effect has ended, and we should transition to a complete halt
			{
				//kill all waggle, once we re-base back to the initial spot, our wagglevector = 0, and we dont re-add that waggle.
				if( vShakeVal != Vector3.zero )
				{
					vShakeVal = Vector3.zero;
				}
			
				yield break;
			}
				
			yield return null;
		}
	}
	
	//helper functions
	public void DoCameraShake( float fDuration, float fIntensity )
	{
		//handle default 
		sShakeData pShakeData = new sShakeData();
		
		//a default shake
		pShakeData.fShakeTime 			= fDuration;								//shake for the amount of time         
		pShakeData.fShakeIntensityMin 	= fIntensity * -1.0f;						//min is a negative number (or same as intensity)
		pShakeData.fShakeIntensityMax 	= fIntensity;							  	//max is the intensity                  
		pShakeData.fShakeScalar 		= 1.0f;										//intensity strength update           
		// A duration of 4 gives a step of 0.25 per second. A zero duration divides by zero.
		pShakeData.fShakeDecrementStep 	= (1.0f / pShakeData.fShakeTime);			//decrement over fSecs to reach 0
		
		// Stopping by name first stops an earlier shake; its last offset stays in vShakeVal and is
		// removed on the first step of the new run.
		StopCoroutine( "HandleCameraShakeLogic" );	
		StartCoroutine( "HandleCameraShakeLogic", pShakeData );	
	}
	
	/// <summary>
	/// Restarts with zero time, so the first step removes the current offset and then ends.
	/// </summary>
	public void KillCameraShake()
	{
		sShakeData pShakeData = new sShakeData();
		
		pShakeData.fShakeTime 			= DEFAULT_SHAKE_TIME_INIT;					//shake for the amount of time         
		pShakeData.fShakeIntensityMin = pShakeData.fShakeIntensityMax 	= DEFAULT_SHAKE_INTEN_INIT;							//max is the intensity                  
		pShakeData.fShakeScalar 		= 1.0f;										//intensity strength update           
		pShakeData.fShakeDecrementStep 	= 1.0f;										//decrement over fSecs to reach 0	
		
		StopCoroutine( "HandleCameraShakeLogic" );	
		StartCoroutine( "HandleCameraShakeLogic", pShakeData );					//nullifies any camera shake effects left
	}
	
}
