using UnityEngine;

// For Deep Copy
using System.Runtime.Serialization.Formatters.Binary;


/// <summary>
/// Rewards for hitting tiers
/// </summary>
[System.Serializable]
public class RewardsData: BasicClone
{
	/// <summary>
	/// Stars needed to earn this reward.
	/// </summary>
	public int StarRequirement;								// Tier reached when happened
	/// <summary>
	/// Type of consumable given, if this reward grants one. The reward may grant a consumable, a
	/// path, a master badge, or a combination.
	/// </summary>
	public Consumable theConsumableReward;					// Type of consumable triggered (if at all)
	public PlayerProgressionPath.PlayerProgressionPathType thePathReward;	// Player progression path given (if at all)
	public bool IsMasterBadge;								// Was this a master badge awarded or not
};
