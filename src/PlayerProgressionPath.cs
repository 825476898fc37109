using UnityEngine;

// For Deep Copy
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

/// <summary>
/// Data from Stat Path Special
/// </summary>
/// 

[System.Serializable]
public class PlayerProgressionPath : BasicClone
{
    /// <summary>
    /// Path types that map to specials. RewardsData and SpecialDescription also refer to these
    /// values, so renaming or reordering affects stored data.
    /// </summary>
    public enum PlayerProgressionPathType
    {
        NoSpecial,
        Blaster,
        Fighter,
        Keeper,
        Piercer,
        Reflector,
        Rocker,
        Seer,
        Shocker,
        Sneaker,
        Sniper,
        Stinger,
        Tank,
        Wall
    }

    public PlayerProgressionPathType PathType;  // Which type of Path are you on?
    /// <summary>
    /// Simple paths give cell limit and efficiency bonuses plus active and passive specials, but do
    /// not count toward the stat bonus.
    /// </summary>
    public bool IsSimple;                       // Does it have reward bonus to cell limit and efficieny as well as Active and Passive special? (Doesn't count toward stat bonus)

    // Multipliers (IE 2.5 MAX )
    public float ActiveAttackMultiplier;        // Increase multiplier to player's active attack damage
    public float ActiveDefenseMultiplier;       // Increasey multiplier to player's active defense
    public float AttackSpeedMultiplier;         // Increasey multiplier to player's attack speed
    public float PassiveDefenseMultiplier;      // Increase multiplier to player's passive defense
    public float PassiveAttackMultiplier;       // Increase multiplier to player's passive damage
	public float MinionStatShareMultiplier;     // Increase multiplayer to player's minions

	// Serious stat changes
	public int MaximumDamageSpecialCanTake;			            // (Rocker) What is the maximum damage you can take from the special?
	public float RegenerationDurationOfSpecial;		            // (Rocker) How long does it take to revive after the attack
	public int SubsequentAttackCount;				            // (Reflector) How many attacks does this special have?
	public int SubsequentAttackRange;							// (Reflector) How close do the enemies have to be before reflecting?
	public float SubsequentAttackDamageMultiplier;				// (Reflector) Increases the damage each subsequent attack in a chain
	public float ConsecutiveAttackWindowSeconds;	            // (Fighter) How long do you have to fire that second attack?
    public float BaseExplosionScale;
	/// <summary>
	/// Chance, from 0 to 1, for the special to trigger.
	/// </summary>
	public float BaseSpecialChance;								// (?) Percent chance to activate

	public float CriticalAdder;									// (Sniper) Percent chance to do critical damage (may need Criticaldamage multiplier)
	
    // NO PATH
    public PlayerProgressionPath()
    {
    }

    /// <summary>
    /// Creates the special that belongs to the path.
    /// </summary>
	/// <param name="path">The path type</param>
    public static PlayerSpecial GetSpecialInstance(PlayerProgressionPathType path)
    {
        // Each path creates a fresh special instance, so callers never share one special object.
        switch (path)
        {
            case PlayerProgressionPathType.Wall:
                return new ShieldSpecial();

            case PlayerProgressionPathType.Sneaker:
                return new FastTendrilSpecial();

            case PlayerProgressionPathType.Fighter:
                return new ClusterShotSpecial();

            case PlayerProgressionPathType.Stinger:
                return new AdditiveDamageSpecial();

			case PlayerProgressionPathType.Tank:
                return new BigShotSpecial();

            case PlayerProgressionPathType.Blaster:
                return new ExplosiveShotSpecial();

            case PlayerProgressionPathType.Sniper:
                return new CriticalSpecial();

			case PlayerProgressionPathType.Shocker:
                return new ChainLightningHitSpecial();

			case PlayerProgressionPathType.Reflector:
                return new ReflectionDefenseSpecial();

			case PlayerProgressionPathType.Piercer:
                return new BounceShotSpecial();

			case PlayerProgressionPathType.Rocker:
                return new ToughMembraneSpecial();

			case PlayerProgressionPathType.Seer:
                return new ExtraEfficientCellsSpecial();

			case PlayerProgressionPathType.Keeper:
                return new CompanionSpecial();

            // NoSpecial and any unmapped path value fall back to a plain PlayerSpecial, never
            // null.
            default:
                return new PlayerSpecial();
        }
    }
};
