using System.Collections.Generic;
using UnityEngine;

public class MissionsStyle : Missions
{
	public enum eMissions
	{
		// One-time style missions.
		Backstabber		= 0,	// a minion dies in the room it arrived in
		TeamPlayer		= 1,	// beat a boss with a minion at your side
		Pacifist		= 2,	// travel Amount rooms in one life without a kill
		Deathless		= 3,	// beat a boss without dying in this save
		Purist			= 4,	// beat a boss without using an item in this save
		
		
		
		// Counted style missions.
		Wanderer		= 500	// travel Amount rooms in all
	};
	
	
	public MissionsStyle(List<MissionStyleInfo> theStyleInfo)
	{
		foreach( MissionStyleInfo theInfo in theStyleInfo)
		{
			if(theInfo.theMission >= (MissionsStyle.eMissions)500)
			 	theListofMission.Add( new CountMission(theInfo.Name, theInfo.Description,
						theInfo.Amount,(int)theInfo.theMission, true ) );
			else
				theListofMission.Add( new SingleTimeMission(theInfo.Name, theInfo.Description,
									(int)theInfo.theMission, theInfo.Amount ) );
		}
	}
	
	// Given a mission task it will return the mission.
	public BaseMission GetStyleMission(MissionsStyle.eMissions theMissionTask)
	{
		int comparor = (int)theMissionTask;
		
		foreach(BaseMission theMission in theListofMission)
		{
			if(comparor == theMission.GrabMissionID)
				return theMission;
		}
		
		Debug.LogWarning("Warning, No Mission saved for this mission: " + theMissionTask.ToString());
		// Blank Mission that wont do anything.
		if(theMissionTask >= (MissionsStyle.eMissions) 500)
			return new CountMission("Empty","Empty",0,(int)theMissionTask, false);
		else
			return new SingleTimeMission("Empty","Empty",(int)theMissionTask, 0);
	}
}
