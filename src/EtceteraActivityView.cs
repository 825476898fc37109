using UnityEngine;

public class EtceteraActivityView : MonoBehaviour
{
	public EtceteraActivityView(){}


	// Use this for initialization
	void Start (){}


	// Update is called once per frame
	void Update (){}


	public static void ShowActivityView()
	{
		// An Android plugin
		#if UNITY_ANDROID && !UNITY_EDITOR
			AndroidJavaClass activity = new AndroidJavaClass("com.prime31.EtceteraPlugin");
			activity.CallStatic("showActivityView");
		#elif UNITY_EDITOR
			// Not applicable
		#endif
	}


	public static void HideActivityView ()
	{
		// An Android plugin
		#if UNITY_ANDROID && !UNITY_EDITOR
			AndroidJavaClass activity = new AndroidJavaClass("com.prime31.EtceteraPlugin");
			activity.CallStatic("hideActivityView");
		#elif UNITY_EDITOR
			// Not applicable
		#endif
	}
}
