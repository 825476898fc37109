/*
 * Holds a mission's name, description, completion flag, star value, ID and limit. Only the
 * completion flag is saved, in PlayerPrefs under the mission name. Subclasses supply status
 * checking, status text and reset, and may extend saving and loading.
 */
using UnityEngine;

public abstract class BaseMission {

	protected string sMissionName;
	protected string sMissionDescription;
	protected bool bStatus;
	protected int nStarValue;
	protected int nMissionID = -1;
	protected int nLimit;
	
	public string GetName
	{
		get { return sMissionName; }
	}
	
	public string GetDescription
	{
		get { return sMissionDescription; }
	}
	
	public bool GrabStatus
	{
		get { return bStatus; }
		set { bStatus = value; }
	}

	public int GrabStarValue
	{
		get { return nStarValue; }
		set { nStarValue = value; }
	}

	public int GrabMissionID
	{
		get { return nMissionID;	}
	}

	public int GrabLimit
	{
		get { return nLimit; }
	}

	public abstract void CheckStatus();

	public abstract string ReturnStatus();

	public abstract void ResetMission();
	
	public virtual void SaveMission()
	{
		PlayerPrefs.SetInt(sMissionName, System.Convert.ToInt32(bStatus)); 
	}
	
	public virtual void LoadMission()
	{
		// A missing key reads as 0, so a mission that was never saved loads as incomplete.
		bStatus = System.Convert.ToBoolean(PlayerPrefs.GetInt(sMissionName, 0));
	}
}
