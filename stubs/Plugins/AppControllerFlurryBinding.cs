// Stands in for the Flurry analytics binding: logs each event the game tracks.
using UnityEngine;

public static class AppControllerFlurryBinding
{
	public static void Flurry_trackEvent(string eventName)
	{
		Debug.Log("Flurry: trackEvent " + eventName);
	}
}
