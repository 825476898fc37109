using UnityEngine;

/// <summary>
/// Which special paths are unlocked (bought in the store or given as a reward). Kept in
/// PlayerPrefs under "SpecialUnlock" plus the path name, for every save slot.
/// </summary>
public class SpecialSaves
{
	const string sUnlockKey = "SpecialUnlock";

	static SpecialSaves theInstance = null;

	public static SpecialSaves Instance
	{
		get
		{
			if( null == theInstance )
				theInstance = new SpecialSaves();
			return theInstance;
		}
	}

	public bool GetUnlockStatus( PlayerProgressionPath.PlayerProgressionPathType thePath )
	{
		return 1 == PlayerPrefs.GetInt( sUnlockKey + thePath.ToString(), 0 );
	}

	public void UnlockSpecial( PlayerProgressionPath.PlayerProgressionPathType thePath )
	{
		PlayerPrefs.SetInt( sUnlockKey + thePath.ToString(), 1 );
	}
}
