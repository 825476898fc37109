using System.Collections.Generic;
using UnityEngine;


[System.Serializable]
public class Missions
{
	/// <summary>
	/// Filled only by subclass constructors; the base constructor leaves it empty, so saving and
	/// loading do nothing.
	/// </summary>
	protected List<BaseMission> theListofMission = new List<BaseMission>();
	
	public Missions()
	{
			
	}
	
	// Grab the list of missions desired.
	public List<BaseMission> GetMissionsList()
	{
		return theListofMission;	
	}
	
	
	// Save all missions.
	public void SaveMissions()
	{
		foreach( BaseMission theMission in theListofMission)
		{
			// The exact-type test only matches CountMission itself, so subclasses of CountMission
			// take the BaseMission call; both branches resolve the same way unless CountMission
			// hides SaveMission.
			if( typeof(CountMission) == theMission.GetType() )
				((CountMission)theMission).SaveMission();
			else
				theMission.SaveMission();
		}
	}

	// Load all missions information.
	public void LoadMissions()
	{
		foreach( BaseMission theMission in theListofMission)
		{
			if( typeof(CountMission) == theMission.GetType() )
				((CountMission)theMission).LoadMission();
			else
				theMission.LoadMission();
		}
	}
}

public class MissionsCombat : Missions
{
	public enum eMissions
	{
		// Combat kill missions.
		AlongWayToRun = 0,
		Marathon = 1,
		Triathlon = 2,
		
		Relief = 3,
		KidneyBeans = 4,
		KidneyStones = 5,
		
		Antacid = 6,
		Indigestion = 7,
		AcidReflux = 8,
		
		WhataSpleenForAnyway = 9,
		GreenGack = 10,
		Spleend = 11,
		
		HeartOfGold = 12,
		Heartburn = 13,
		Heartbreaker = 14,
		
		MyHouse			= 15,

		
		
		
		// Damage missions.
		BringDownThatWall	= 500,
		Deforestation		= 501,
		CullTheWeak 		= 502,
		ScorchedFlesh		= 503,
		
		
		
		// Destroy missions.
		Decimation			= 1000,	
		Aggresssion			= 1001,
		Destruction			= 1002,
		Massacre			= 1003,
		DemolitionMan		= 1004,
		UltimateWeapon		= 1005,
		DestroyerOfWorlds	= 1006	
		
	};
	
	
	// Constructor.
	public MissionsCombat(List<MissionCombatInfo> theCombatInfo)
	{
		foreach( MissionCombatInfo theInfo in theCombatInfo)
		{
			// Enum values from 500 up (damage and destroy missions) become counted missions with
			// count saving always on; values below 500 are one-time kill missions.
			if(theInfo.theMission >= (MissionsCombat.eMissions)500)
			 	theListofMission.Add( new CountMission(theInfo.Name, theInfo.Description,
						theInfo.Amount,(int)theInfo.theMission, true ) );
			else
				theListofMission.Add( new SingleTimeMission(theInfo.Name, theInfo.Description,
									(int)theInfo.theMission, theInfo.Amount ) );
		}
	}
	
	//Given a mission task it will return the mission.
	public BaseMission  GetCombatMission(MissionsCombat.eMissions theMissionTask)
	{
		int comparor = (int)theMissionTask;
		
		foreach(BaseMission theMission in theListofMission)
		{
			// First match wins, so a duplicate ID in the info list leaves the later mission
			// unreachable by lookup.
			if(comparor == theMission.GrabMissionID)
				return theMission;
		}
		
		Debug.LogWarning("Warning, No Mission saved for this mission: " + theMissionTask.ToString());
		// Blank Mission that wont do anything.
		if(theMissionTask >= (MissionsCombat.eMissions) 500)
			return new CountMission("Empty","Empty",0,(int)theMissionTask, false);
		else
			return new SingleTimeMission("Empty","Empty",(int)theMissionTask, 0);
	}
	
	// Check to see if the mission count can be saved.
	public bool CanSaveCount(MissionCombatInfo CombatInfo)
	{
		// False for the combat ranges at or above 1000; the constructor above never calls
		// this and passes true instead.
		if( CombatInfo.theMission >= MissionsCombat.eMissions.Decimation)
			return false;
		else
			return true;	
	}
	
}

public class MissionsItemMinion : Missions
{
	public enum eMissions
	{
		// Pickup missions, these can't repeat.
		// Plants
		TakeOneDaily			= 0,
		NotAlone				= 1,
		SayHelloToMyLittleFriend = 2,
		SpeedFreak				= 3,
		SeekingShelter			= 4,
		JustAFleshWound			= 5,
		NaturallyAwesome		= 6,
		
		// Good Dogs
		GoodFriend				= 7,
		BestFriend				= 8,
		FriendZone				= 9,
		
		PetShop					= 10,
		AnimalHouse				= 11,

		
		
		
		// Collect missions, these can be repeated.
		Collect3				= 500,
		Collect5				= 501,
		Recovery				= 502,
		Immortal				= 503,
		Chemotherapy			= 504,
		
		SplittingHairs			= 505,
		ClassicMisdirection		= 506,
		Indecisive				= 507,
		QuickLearner			= 508,
		Lucky					= 509,
		Henchmen				= 510,
		FriendlyFire			= 511,
		
		
		
		// Destroy missions, these can be repeated.
		PackRat					= 1000,
		Collector				= 1001,
		Hoarder					= 1002,
		Miser					= 1003,
		Scrooge					= 1004
	
	};
	
	
	public MissionsItemMinion(List<MissionItemMinionInfo> theItemInfo)
	{
		foreach( MissionItemMinionInfo theInfo in theItemInfo)
		{
			// Here the count-saving flag comes from CanSaveCount, so destroy missions from 1000 up
			// (PackRat onward) are counted but their count is not saved.
			if(theInfo.theMission >= (MissionsItemMinion.eMissions) 500)
			 	theListofMission.Add( new CountMission(theInfo.Name, theInfo.Description,
						theInfo.Amount,(int)theInfo.theMission, CanSaveCount(theInfo) ) );
			else
				theListofMission.Add( new SingleTimeMission(theInfo.Name, theInfo.Description,
									(int)theInfo.theMission, theInfo.Amount ) );
		}
		
	}
	
	
	// Given a mission task it will return the mission.
	public BaseMission GetItemMinionMission(MissionsItemMinion.eMissions theMissionTask)
	{
		int comparor = (int)theMissionTask;
		
		foreach(BaseMission theMission in theListofMission)
		{
			if(comparor == theMission.GrabMissionID)
				return theMission;
		}
		
		Debug.LogWarning("Warning, No Mission assigned to the enum mission task");
		
		// Blank Mission that wont do anything.
		if(theMissionTask >= (MissionsItemMinion.eMissions) 500)
			return new CountMission("Empty","Empty",0,(int)theMissionTask, false);
		else
			return new SingleTimeMission("Empty","Empty",(int)theMissionTask, 0);
	}
	
	// Check to see if the mission count can be saved.
	public bool CanSaveCount(MissionItemMinionInfo ItemInfo)
	{
		if( ItemInfo.theMission >= MissionsItemMinion.eMissions.PackRat)
			return false;
		else
			return true;	
	}
}
