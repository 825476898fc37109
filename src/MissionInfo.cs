using UnityEngine;

// For Deep Copy
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// Stores infomation about this mission
/// </summary>
[System.Serializable]
public class MissionBaseInfo : BasicClone
{
    public string Name;                     // Name of the mission
    public string Description;              // Mission Description
    /// <summary>
    /// Target count for the mission. What is counted (kills, multipliers and so on) depends on
    /// which subclass and mission enum the entry uses.
    /// </summary>
    public int Amount;                      // How much (kill this many enemies / get this many multipliers / etc)
};

/// <summary>
/// Stores infomation about the combat missions
/// </summary>
[System.Serializable]
public class MissionCombatInfo : MissionBaseInfo
{
	/// <summary>
	/// Selects the combat mission this entry describes. Name, Description and Amount come from the
	/// base class.
	/// </summary>
	public MissionsCombat.eMissions theMission;
};


/// <summary>
/// Stores infomation about the style missions
/// </summary>
[System.Serializable]
public class MissionStyleInfo : MissionBaseInfo
{
	public MissionsStyle.eMissions theMission;
};


/// <summary>
/// Stores infomation about the item / minion missions
/// </summary>
[System.Serializable]
public class MissionItemMinionInfo : MissionBaseInfo
{
	public MissionsItemMinion.eMissions theMission;
};
