using UnityEngine;

// For Deep Copy
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// Minion Infomation
/// </summary>
/// 

[System.Serializable]
public class MinionInfo : BasicClone
{
    public MinionContainer.MinionVariety variety;		// Minion index
    /// <summary>
    /// Path used to locate the minion prefab.
    /// </summary>
    public string sPrefabLocation;      // Prefab being used by the minion - ease of setup

    public int HitsToDeath;                             // Hits to take the minion down
    public int ShieldHitsToDeath;                       // Hits to take the shield down if they have one
	public float AttackDelay;							// Delay before the minion acttacks
	/// <summary>
	/// Fraction of the player's active attack. For example, 0.5 with a player active attack of 40
	/// gives 20.
	/// </summary>
	public float PercentOfPlayersActiveAttack;			// How much their damage is of the player's active attack
	public float PercentOfPlayersPassiveAttack;			// How much their damage is of the player's passive attack
	public float PercentOfPlayersAttackSpeed;			// How much their attack speed is relvative to the player's attack speed
    /// <summary>
    /// Applied every CellRecoveryInterval seconds. For example, 0.1 of 50 cells every 2 seconds
    /// restores 5 cells each 2 seconds.
    /// </summary>
    public float PercentOfCellsToRecoverPerInterval;    // The percent of cells of this minion type to recover at the interval
    public float CellRecoveryInterval;
    /// <summary>
    /// Applied once per minion of this type, so the effect stacks with the number of minions owned.
    /// </summary>
    public float PlayerPassiveDefenseMultiplier;     // Multipler to the passive defense you get from each of this minion type
    public float PlayerActiveDefenseMultiplier;	     // Multipler to the active defense you get from each of this minion type
    public float MovementSpeedMultiplier;   // Multiplier to movement speed over the normal enemy

    public MinionAttack MyAttack;
};
