// Stands in for the push plug-in: AndroidPushPlugin (registration) and DeviceTokenHolder (the device id).
// A device without the push service logs the registration; the device id is made once and kept in PlayerPrefs.
using System;
using UnityEngine;

public static class AndroidPushPlugin
{
	public static void Register()
	{
		Debug.Log("Push: Register (no push service on this device), device id " + DeviceTokenHolder.GetUUID());
	}
}

public static class DeviceTokenHolder
{
	const string sUUIDKey = "DeviceTokenHolder.UUID";

	public static string GetUUID()
	{
		string id = PlayerPrefs.GetString(sUUIDKey, "");
		if(id == "")
		{
			id = Guid.NewGuid().ToString("N");
			PlayerPrefs.SetString(sUUIDKey, id);
		}
		return id;
	}
}
