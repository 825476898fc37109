/*
 * Boot script that caps the frame rate at 60 and asks GlobalManager to verify its components. It
 * polls every half second until the manager reports alive, stores the manager, then loads the
 * named second scene additively.
 */
using UnityEngine;
using System.Collections;

public class Init : MonoBehaviour 
{

	public string SecondSceneName;
	public GlobalManager MyGlobalManager;

	void Start()
	{
		Debug.Log ("Absolute Start");
		Application.targetFrameRate = 60;
		GlobalManager.VerifyComponents ();
		StartCoroutine (CheckForGlobalManager ());
	}

	IEnumerator CheckForGlobalManager()
	{
		while (!GlobalManager.IsAlive())
		{
			yield return new WaitForSeconds( 0.5f );
		}
		MyGlobalManager = (GlobalManager)FindObjectOfType(typeof(GlobalManager));
		StartCoroutine( LoadNextLevelAsync() );
	}

	IEnumerator LoadNextLevelAsync()
	{
		yield return null;
		Debug.Log ("Loading Level");
		AsyncOperation async = Application.LoadLevelAdditiveAsync( SecondSceneName );
		yield return async;
	}
}
