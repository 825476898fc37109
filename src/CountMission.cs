/*
 * Counts how often a mission's event occurs and completes the mission once the count reaches its
 * limit. The constructor loads saved state immediately. CheckStatus advances the count and saves
 * it. When saving is enabled, the count is stored in PlayerPrefs under the mission name plus a
 * fixed suffix, beside the base class's completion flag.
 */
using UnityEngine;

public class CountMission : BaseMission
{
	private const string sCurrentCountName = "CurrentCount";
	int nCurrentCount;
	bool bCanSaveToPlayerPrefs = true;

	public CountMission( string sMissionName, string sMissionDescription, int nLimit, int nMissionID, bool bSaveType )
	{
		this.sMissionName = sMissionName;
		this.sMissionDescription = sMissionDescription;
		this.nLimit = nLimit;
		this.nMissionID = nMissionID;
		bCanSaveToPlayerPrefs = bSaveType;
		LoadMission ();
	}

	public int GrabCurrentCount
	{
		get { return nCurrentCount; }
		set { nCurrentCount = value; }
	}

	public override void CheckStatus ()
	{
		if (!bStatus)
		{
			nCurrentCount ++;
			SaveMission();
		}

		// With a limit of 3, the third call raises the count to 3 and completes the mission; later
		// calls change neither value.
		if (nCurrentCount >= nLimit && !bStatus) {
			bStatus = true;
			SaveMission();
			TapJoyPlugInManager.Instance.ActionComplete( "YOUR_TAPJOY_ACTION_ID" );
		}
		
		// Runs on every call, whether or not the mission was already complete.
		MissionManager.Instance.CheckToGivePoints ();
	}

	public override void ResetMission()
	{
		if (!bStatus) {
			nCurrentCount = 0;
			PlayerPrefs.SetInt ( sMissionName + sCurrentCountName, nCurrentCount);
			PlayerPrefs.SetInt(sMissionName, System.Convert.ToInt32(false)); 
		}
	}

	public override string ReturnStatus ()
	{
		if (!bStatus)
			return nCurrentCount.ToString () + "/" + nLimit.ToString ();

		return string.Empty;
	}

	public override void SaveMission ()
	{
		base.SaveMission ();
		if (bCanSaveToPlayerPrefs)
			PlayerPrefs.SetInt ( sMissionName + sCurrentCountName, nCurrentCount);
	}
	
	public override void LoadMission ()
	{
		base.LoadMission ();
		if (bCanSaveToPlayerPrefs)
			nCurrentCount = PlayerPrefs.GetInt(sMissionName + sCurrentCountName, 0);
	}
}
