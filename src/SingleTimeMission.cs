using UnityEngine;

/// <summary>
/// A mission done once: the first CheckStatus completes it. nLimit is the threshold the caller
/// tests before calling (rooms travelled, minions at once and so on).
/// </summary>
public class SingleTimeMission : BaseMission
{
	// Note the order: id before limit, unlike CountMission.
	public SingleTimeMission( string sMissionName, string sMissionDescription, int nMissionID, int nLimit )
	{
		this.sMissionName = sMissionName;
		this.sMissionDescription = sMissionDescription;
		this.nMissionID = nMissionID;
		this.nLimit = nLimit;
		LoadMission ();
	}

	public override void CheckStatus ()
	{
		if (!bStatus)
		{
			bStatus = true;
			SaveMission();
			TapJoyPlugInManager.Instance.ActionComplete( "YOUR_TAPJOY_ACTION_ID" );
		}

		MissionManager.Instance.CheckToGivePoints ();
	}

	public override void ResetMission()
	{
		// Completed missions are left as they are.
		if (!bStatus)
			SaveMission();
	}

	public override string ReturnStatus ()
	{
		if (!bStatus)
			return "0/1";

		return string.Empty;
	}
}
