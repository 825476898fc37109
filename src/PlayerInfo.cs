using UnityEngine;
using System.Collections.Generic;

// For Deep Copy
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// Stores infomation about a player
/// </summary>
/// 

[System.Serializable]
public class PlayerInfo : BasicClone
{
    /// <summary>
    /// Counts down by one each time cells reach zero. The player dies when no devolutions remain.
    /// </summary>
    public int NumberOfDevolutionsToDie; // Loses 1 each time you reach 0 cells

    public float BaseMovementSpeed; // Base for movement
    public float BaseAttackSpeed;   // Base for attack speed
    public float BaseAttackScale;    // Base for attack scaling

	public float AttackSpeedAddedPerSpeedPoint;                 // Attack speed addition added per level
	public int BonusBaseActiveAttackDamage;                     // Added to base attack damage per level
	public int BonusBasePassiveAttackDamage;                    // Added to base passive attack damage per level
	public float ActiveAttackMultiplierPerAttackPoint;          // Multiplier increase amount to active damage per level
	public float PassiveAttackMultiplierPerAttackPoint;         // Multiplier increase amount to passive damage per level

    public float BaseActiveDefenseMultiplier;          // Multiplier to base active defense
    public float BasePassiveDefenseMultiplier;	       // Multiplier to base passive defense
	public float ActiveDefenseMultiplierPerDefensePoint;        // Multiplier increase to active defense per level
	public float PassiveDefenseMultiplierPerDefensePoint;       // Multiplier increase to passive defense per level
	
    /// <summary>
    /// Measured in seconds. A higher attack speed level should produce a smaller value here.
    /// </summary>
    public float AttackCoolDown;       // Seconds until next attack; number gets smaller as atk speed level goes up
    public float AttackPullbackSpeed;  // Pulling the attack back spped
    public float RecoverySeconds;      // Number of seconds before you will begin to regain cells
	
	/// <summary>
	/// Random damage is scaled by a value between these two bounds, so Min should not exceed Max.
	/// </summary>
	public float MinRandomAttackMultiplier;     // Lowest random number for random attack damage
    public float MaxRandomAttackMultiplier;     // Highest random number for random attack damage

    /// <summary>
    /// Each player tier adds this value to an enemy's cell count, after the special's cell
    /// multiplier. Example: tier 3 and a value of 0.5 add 1.5 cells.
    /// </summary>
    public float EnemyCellMultiplierOfPlayerTier;   // Number of cells of a specific enemy when you are tier X is their initial cell count multiplied by your tier level multiplied by this variable

	// List of Base damages per player level
	public List<int> BaseDamagesPerLevel;
};
