using UnityEngine;

// For Deep Copy
using System.Runtime.Serialization.Formatters.Binary;


/// <summary>
/// Base Mission Data
/// </summary>
[System.Serializable]
public class BaseMissionData: BasicClone
{
    /// <summary>
    /// Stars this mission contributes once completed. Reward tiers are gated on accumulated stars.
    /// </summary>
    public int StarValue;
};

/// <summary>
/// Combat Mission Data
/// </summary>
[System.Serializable]
public class CombatMissionData : BaseMissionData
{
	public MissionsCombat.eMissions theMission;
};


/// <summary>
/// Item Minion Mission Data
/// </summary>
[System.Serializable]
public class ItemMinionMissionData : BaseMissionData
{
	public MissionsItemMinion.eMissions theMission;
};

/// <summary>
/// Style Mission Data
/// </summary>
[System.Serializable]
public class StyleMissionData : BaseMissionData
{
	public MissionsStyle.eMissions theMission;
};


/// <summary>
/// A class to store the 3 types of missions in 1 class
/// </summary>
[System.Serializable]
public class MissionSets : BasicClone
{
	/// <summary>
	/// Holds exactly one mission of each of the three kinds, so a set always has a combat, a style
	/// and an item/minion slot.
	/// </summary>
	public CombatMissionData theCombatMission;
	public StyleMissionData theStyleMission;
	public ItemMinionMissionData theItemMinionMission;
}
