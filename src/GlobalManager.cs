/*
 * Starts the game's shared services: on wake it asks a server for the asset version, downloads the
 * game-data bundle for that version, and falls back to a Resources copy if anything fails, marking
 * the manager alive either way. Loaded data and cameras sit in static fields read by static
 * getters, which spawn the GlobalPackage prefab when no manager is alive or waking. A coroutine
 * also polls the server for evolution points every 30 seconds and grants any it gets.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class GlobalManager : MonoBehaviour
{
	/// <summary>
	/// Must match the coroutine method's name exactly, because StopCoroutine by string only stops
	/// coroutines that were started with the same string.
	/// </summary>
	private const string sCheckEvoPointsMethod = "IEStartEvoPointCheck";

	public static GameObject GuiParentGameObject = null;
	
	#region SAVED VARIABLES
	/// <summary>
	/// Static so the loaded data outlives any single manager; a later manager that finds it already
	/// set finishes waking at once.
	/// </summary>
	private static GameData Defaults;
	public GameData DefaultsSourceEditorOnly;
	
	private static Camera OrthoCamera;
	public Camera OrthoCameraSource;
	private static Camera PerspectiveCamera;
	#endregion SAVED VARIABLES
	
	#region GUI VARIABLES
	
	private GuiManager theGuiManager;

	public GameObject theFormContainer;
	private bool bFormInitialized = false;
	#endregion GUI VARIABLES
	
	// Use this for initialization
	void Awake()
	{
		GuiParentGameObject = transform.parent.gameObject;
		
		// Set before any other step so that a VerifyComponents call during startup does not spawn
		// another GlobalPackage while data is still loading.
		IsWaking = true;
		
		AndroidPushPlugin.Register();

		Debug.Log("Initiating download of assets - not checking internet.");
		CallForCurrentAssetVersion();
		
		OrthoCamera = OrthoCameraSource;
		
		CleanupDuplicates();

		if(Defaults != null)
		{
			FinishWaking(true);
		}
		
		StartEvoPointCheck(30);
		AutoCreateUser();
	}
	
	public void FinishWaking(bool success)
	{
		IsWaking = false;
		GlobalManager.Alive = success;
	}
	
	// Update is called once per frame
	void LateUpdate()
	{
	}
	void Update() 
	{
		if(PerspectiveCamera == null)
		{
			GameObject temp = GameObject.Find ("PerspectiveCam");
			if(temp)
			{
				PerspectiveCamera = temp.camera;
			}
		}
		
		// The GuiManager is built once, on the first frame after a form container is assigned, and
		// is then updated every frame.
		if(theFormContainer && !bFormInitialized)
		{
			theGuiManager = new GuiManager(theFormContainer.transform, this);
			bFormInitialized = true;
		}
		if(theGuiManager != null)
		{
			theGuiManager.Update();
		}
	}

	public void CallForCurrentAssetVersion()
	{
		Debug.Log("Retrieving version");
		HttpRequest r = HttpRequest.Create("https://assets.example/amoebas/prod/AABundleVersion.txt");
		r.Send(AssetVersionSuccess, AssetVersionFailure);
	}

	public void AssetVersionSuccess(Hashtable result)
	{
		// The reply must carry "version" as integer text; a reply without it is taken as a failure.
		int version;
		if(!int.TryParse(Convert.ToString(result["version"]), out version))
		{
			AssetVersionFailure(new HttpError("No version in the reply"));
			return;
		}
		Debug.Log("Asset version success: "+version);

		StartCoroutine (IEDownLoadAssetBundle(version));
	}

	public void AssetVersionFailure(HttpError e)
	{
		Debug.Log("Asset version failure, using 1");
		Debug.Log ("Message: "+e.message);
		StartCoroutine (IEDownLoadAssetBundle (1));
	}

	private AssetBundle DefaultsBundle = null;

	IEnumerator IEDownLoadAssetBundle(int version) 
	{   
		Debug.Log ("Starting download");
		// The version number keys the cache: a version already cached loads locally, and a new
		// number downloads the bundle again.
		WWW myWWW = WWW.LoadFromCacheOrDownload("https://assets.example/amoebas/prod/GameDataBundle_android.unity3d", version);
		// The wait stays above the try because C# forbids yield return inside a try block that has
		// a catch clause.
		yield return myWWW;
		try
		{
		if(myWWW != null)
		{
			Debug.Log ("Ending download at: "+myWWW.url);
		}
		else
		{
			Debug.Log ("the www is null");
		}
		bool success = false;
		if (myWWW.error != null) 
		{
			Debug.Log (myWWW.error);
			// Any failure in this block, such as a download error, a null bundle or missing
			// GameData, goes to the catch, which loads the Resources copy instead.
			throw new Exception();
		}

		DefaultsBundle = myWWW.assetBundle;
			
		Debug.Log ("Asset Bundle is null: "+(DefaultsBundle == null));
		Debug.Log ("Asset Bundle contains Game Data: "+DefaultsBundle.Contains("GameData"));
		UnityEngine.Object dataHolder = DefaultsBundle.Load("GameData");
		if(dataHolder == null)
		{
			Debug.Log("Could not Load Game Data out of Bundle");
			throw new Exception();
		}

		Defaults = ((GameData)dataHolder);

		DefaultsSourceEditorOnly = Defaults;

		Debug.Log ("Global Manager is alive");
		success = true;
		FinishWaking (success);
		}
		catch(Exception)
		{
			Debug.Log ("Caught exception -- falling back");

			Defaults = (GameData)Resources.Load("ScriptableObjects/GameData");
					
			DefaultsSourceEditorOnly = Defaults;
			FinishWaking(true);
		}
	}
	
	#region Static Methods
	public static GameData GetDefaults()
	{
		VerifyComponents();
		return Defaults;
	}
	public static Camera GetOrthoCamera()
	{
		VerifyComponents();
		return OrthoCamera;
	}
	public static Camera GetPersectiveCamera()
	{
		VerifyComponents();
		return PerspectiveCamera;
	}
	
	public static bool IsAlive()
	{
		return Alive;
	}
	private static bool Alive = false;
	private static bool IsWaking = false;
	/// <summary>
	/// Spawns the GlobalPackage prefab only when no manager is alive or waking; its Awake sets
	/// IsWaking, so repeated getter calls during loading spawn no more.
	/// </summary>
	public static void VerifyComponents()
	{
		if(!Alive && !IsWaking)
		{
			UnityEngine.Object duplicate = Instantiate(Resources.Load ("Prefabs/Global/GlobalPackage"));
		}
	}
	public void CleanupCameras()
	{
		var ALLCameras = GameObject.FindObjectsOfType(typeof(Camera));
		foreach (var otherObject in ALLCameras)
		{	
			Camera cam = (Camera)otherObject;
			if(cam != OrthoCamera && cam != PerspectiveCamera)
			{	
				GameObject.Destroy(cam);
			}
		}
	} 
	
	public void CleanupDuplicates()
	{
		GameObject[] objs = GameObject.FindGameObjectsWithTag("GlobalPackage");
		foreach(GameObject go in objs)
		{
			GlobalManager gm = go.gameObject.GetComponent<GlobalManager>();
			if(gm != this)
			{
				Debug.Log ("Destroying Duplicate GM");
				// Destroys only the GlobalManager component on each other tagged object; the
				// objects themselves remain.
				GameObject.Destroy(gm);
			}
		}
	}
	#endregion Static Methods

	public void StartEvoPointCheck(int nTimeAmount)
	{
		// Stopping first keeps a single polling loop, even when this is called again from the loop
		// itself or from elsewhere.
		StopCoroutine(sCheckEvoPointsMethod);
		StartCoroutine(sCheckEvoPointsMethod, nTimeAmount);
	}
	
	IEnumerator IEStartEvoPointCheck(int nTimeAmount)
	{
		SetupAndCheckForEvoPoints();
		yield return new WaitForSeconds(nTimeAmount);
		StartEvoPointCheck(nTimeAmount);
	}
	
	void SetupAndCheckForEvoPoints()
	{
		HttpRequest r = HttpRequest.Create ("https://api.example/api/LoadEvoPoints.php");
		r.data.Add("id",DeviceTokenHolder.GetUUID());
		r.Send (EvoPointDisplay, null);
	}

	void EvoPointDisplay(string sEvoAmount)
	{
		// Example: a reply of "5" gives 5 points and a popup; "0", a negative number or
		// unparseable text gives 0 or less, and nothing happens.
		int nEvoPoints = TryToParseToInt32(sEvoAmount);
		if(nEvoPoints > 0)
		{
			MissionManager.Instance.GiveEvolutionPoints(nEvoPoints);	
			string sMessageToShow = "You got "+ sEvoAmount + " from Tapjoy";
			GuiListener.Instance.OpenGenericPopUpWindowMessage(sMessageToShow, GuiFormPopUp.eFormBG.Small, null);
		}
	}

	/// <summary>
	/// Returns 0 on any parse failure, so a failed parse and a real zero look the same to callers.
	/// </summary>
	int TryToParseToInt32(string sNumValueToParse)
	{
		int nParsedValue;
		bool bCheckToParse = Int32.TryParse(sNumValueToParse, out nParsedValue);
		if(bCheckToParse)
		{
			return nParsedValue;
		}
		return 0;
	}
	
	void AutoCreateUser()
	{
		HttpRequest createUserIfNoLogin = HttpRequest.Create("https://api.example/api/CreateHiddenProfile.php");
		createUserIfNoLogin.data.Add("id",DeviceTokenHolder.GetUUID());
		createUserIfNoLogin.data.Add("mobiledevice",IsMobileDevice());
		createUserIfNoLogin.Send(SuccessCreatingUser, ErrorCreatingUser);
	}

	void SuccessCreatingUser(string returnData)
	{
	}

	void ErrorCreatingUser(HttpError theError)
	{
		//resend the creation of the user!
		AutoCreateUser();
		
	}

	void SuccessPHPCreatingUser(string returnData)
	{
	}

	bool IsMobileDevice()
	{
		return true;
	}
}
