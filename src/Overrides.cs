/*
 * Declares the serializable data model behind the game's defaults: GameData, a ScriptableObject,
 * groups enemy, minion, consumable, pickup, cell, level, room, mission and purchase settings into
 * lists and container objects. Most classes here derive from BasicClone, whose Clone gives a
 * shallow copy. EnemyContainer hands back its stored enemy defaults, while MinionContainer hands
 * back clones of its entries. Each enemy subclass redeclares the mover, type and attack fields
 * with concrete types, so those, not the non-serialized base fields, are what gets saved.
 */
#region UNITY_ENUM_OVERRIDES

using System.Collections.Generic;
using System.Linq;
using UnityEngine;



/// <summary>
/// MemberwiseClone copies each field value, so lists and nested objects are shared by the copy and
/// the original; changing a nested object of a clone also changes the stored defaults.
/// </summary>
public class BasicClone : System.ICloneable
{
	public virtual object Clone()
	{
		return this.MemberwiseClone();
	}
}

// -------------------- SCRIPTABLE OBJECT SETUPS ---------------------

public class GameData : ScriptableObject
{
	/// <summary>
	/// Every field is filled from the asset GlobalManager loads, either from the downloaded bundle
	/// or from Resources; this class sets none of them.
	/// </summary>
	public GUIDefaults guiDefaults;
	public PlayerInfo playerDefaults;
	public GeneralDefaults generalDefaults;

	public List<PlayerProgressionPath> playerProgressionPaths;

	public EnemyContainer enemies;
	public MinionContainer minions;
	public ConsumableContainer consumables;
	public PickupContainer pickups;
	public CellDefaults cellDefaults;

	public List<AreaInfo> areas;
	public List<LevelInfo> levels;
	public List<RoomInfo> rooms;

	public List<EnemyGroupSet> enemyGroupSets;
	public List<EnemyGroup> enemyGroups;
	public List<MissionCombatInfo> MissionsCombat;
	public List<MissionItemMinionInfo> MissionsItem;
	public List<MissionStyleInfo> MissionsStyle;
	public List<MissionSets> MissionSets;
	public List<RewardsData> RewardList;

	public List<SpecialDescription> theSpecialDescriptions;
	public List<IAPPurchaseLevels> theIAPData;

	public ForumLink theLink;

	/// <summary>
	/// Linear search for the first path whose PathType matches; returns -1 when none does, and the
	/// lowest index when several share a type. Example: types [A, B, B] searched for B returns 1.
	/// </summary>
	public int GetPlayerProgressionPathIndex(PlayerProgressionPath.PlayerProgressionPathType type)
	{
		for(int i=0; i < playerProgressionPaths.Count; i++)
		{
			if(type == playerProgressionPaths[i].PathType)
			{
				return i;
			}
		}
		return -1;
	}
}

[System.Serializable]
public class EnemyContainer : BasicClone
{
	public DisciteDefaults disciteDefaults;
	public DiscetDefaults discetDefaults;
	public DiscoidDefaults discoidDefaults;
	public AmoebaDefaults amoebaDefaults;
	public BlockerDefaults blockerDefaults;
	public CiliaDefaults ciliaDefaults;
	public HydriteDefaults hydriteDefaults;
	public HydroDefaults hydroDefaults;
	public HydroidDefaults hydroidDefaults;
	public KodenDefaults kodenDefaults;
	public KodenoidDefaults kodenoidDefaults;
	public KodeniteDefaults kodeniteDefaults;
	public NitsDefaults nitsDefaults;
	public NitsiteDefaults nitsiteDefaults;
	public NitsoidDefaults nitsoidDefaults;
	public GutwormDefaults gutwormDefaults;
	public TapewormDefaults tapewormDefaults;
	public TapeyoungDefaults tapeyoungDefaults;
	
	
	/// <summary>
	/// Each value has a matching field above and a case in GetDefaultsByEnemyType; a new variety
	/// needs all three, or the lookup falls to the default case.
	/// </summary>
	public enum EnemyVariety
	{
		Discite,
		Discet,
		Discoid,
		Amoeba,
		Blocker,
		Cilia,
		Hydrite,
		Hydro,
		Hydroid,
		Koden,
		Kodenoid,
		Kodenite,
		Nits,
		Nitsite,
		Nitsoid,
		Gutworm,
		Tapeworm,
		Tapeyoung
	}

	/// <summary>
	/// Returns the stored object itself, not a clone, so changes made by callers persist in the
	/// loaded GameData. A value with no case gets a fresh EnemyInfoClass with default fields and
	/// null mover, type and attack.
	/// </summary>
	public EnemyInfoClass GetDefaultsByEnemyType(EnemyVariety type)
	{
		switch(type)
		{
		case EnemyVariety.Discite:
			return disciteDefaults;
		case EnemyVariety.Discet:
			return discetDefaults;
		case EnemyVariety.Discoid:
			return discoidDefaults;
		case EnemyVariety.Amoeba:
			return amoebaDefaults;
		case EnemyVariety.Blocker:
			return blockerDefaults;
		case EnemyVariety.Cilia:
			return ciliaDefaults;
		case EnemyVariety.Hydrite:
			return hydriteDefaults;
		case EnemyVariety.Hydro:
			return hydroDefaults;
		case EnemyVariety.Hydroid:
			return hydroidDefaults;
		case EnemyVariety.Koden:
			return kodenDefaults;
		case EnemyVariety.Kodenoid:
			return kodenoidDefaults;
		case EnemyVariety.Kodenite:
			return kodeniteDefaults;
		case EnemyVariety.Nits:
			return nitsDefaults;
		case EnemyVariety.Nitsite:
			return nitsiteDefaults;
		case EnemyVariety.Nitsoid:
			return nitsoidDefaults;
		case EnemyVariety.Gutworm:
			return gutwormDefaults;
		case EnemyVariety.Tapeworm:
			return tapewormDefaults;
		case EnemyVariety.Tapeyoung:
			return tapeyoungDefaults;
		default:
			return new EnemyInfoClass();
		}
	}
}


[System.Serializable]
public class MinionContainer : BasicClone
{
	/// <summary>
	/// Entries are matched by their own variety field, not by position in the list.
	/// </summary>
	public List<MinionInfo> MinionInfos;
	
	
	public enum MinionVariety
	{
		Plain,
		Double,
		Speedster,
		HighOctane,
		Cluster,
		Gaurdian,
		Aura,
		Nurse,
		Tough
	}
	
	/// <summary>
	/// Each case picks the first MinionInfo whose variety matches and returns its Clone() rather
	/// than the stored entry; the default case returns a new MinionInfo.
	/// </summary>
	public MinionInfo GetDefaultsByMinionType(MinionVariety type)
	{
		switch(type)
		{
		case MinionVariety.Double:
			// Example: with entries [Plain A, Double B, Double C], asking for Double returns a
			// clone of B, and C is never returned.
			return (MinionInfo)(MinionInfos.Where(x => x.variety == MinionVariety.Double).FirstOrDefault()).Clone();
		case MinionVariety.Plain:
			return (MinionInfo)(MinionInfos.Where(x => x.variety == MinionVariety.Plain).FirstOrDefault()).Clone();
		case MinionVariety.Speedster:
			return (MinionInfo)(MinionInfos.Where(x => x.variety == MinionVariety.Speedster).FirstOrDefault()).Clone();
		case MinionVariety.HighOctane:
			return (MinionInfo)(MinionInfos.Where(x => x.variety == MinionVariety.HighOctane).FirstOrDefault()).Clone();
		case MinionVariety.Cluster:
			return (MinionInfo)(MinionInfos.Where(x => x.variety == MinionVariety.Cluster).FirstOrDefault()).Clone();
		case MinionVariety.Gaurdian:
			return (MinionInfo)(MinionInfos.Where(x => x.variety == MinionVariety.Gaurdian).FirstOrDefault()).Clone();
		case MinionVariety.Aura:
			return (MinionInfo)(MinionInfos.Where(x => x.variety == MinionVariety.Aura).FirstOrDefault()).Clone();
		case MinionVariety.Nurse:
			return (MinionInfo)(MinionInfos.Where(x => x.variety == MinionVariety.Nurse).FirstOrDefault()).Clone();
		case MinionVariety.Tough:
			return (MinionInfo)(MinionInfos.Where(x => x.variety == MinionVariety.Tough).FirstOrDefault()).Clone();
		default:
			return new MinionInfo();
		}
	}
}
	
/// <summary>
/// Holds one defaults object per consumable; unlike the enemy and minion containers it has no
/// lookup method, so callers read the fields directly.
/// </summary>
[System.Serializable]
public class ConsumableContainer : BasicClone
{
	public ChemoConsumableDefaults chemoConsumableDefaults;
	public MitosisConsumableDefaults mitosisConsumableDefaults;
	public CatalyzerConsumableDefaults catalyzerConsumableDefaults;
	public AutoEvoConsumableDefaults autoEvoConsumableDefaults;
	public RegeneratorConsumableDefaults regeneratorConsumableDefaults;
	public ChemotaxisConsumableDefaults chemotaxisConsumableDefaults;
	public DevolutionConsumableDefaults devolutionConsumableDefaults;
}
	
/// <summary>
/// Like ConsumableContainer, a plain set of fields with no lookup; each pickup kind has its own
/// field.
/// </summary>
[System.Serializable]
public class PickupContainer : BasicClone
{
	public StunnerPickupDefaults stunnerPickupDefaults;
	public ShellPickupDefaults shellPickupDefaults;
	public FencePickupDefaults fencePickupDefaults;
	public RedCellPickupDefaults redCellPickupDefaults;
	public WhiteCellPickupDefaults whiteCellPickupDefaults;
	public StemCellPickupDefaults stemCellPickupDefaults;
	public ShieldPickupDefaults shieldPickupDefaults;
	public CaffeinePickupDefaults caffeinePickupDefaults;
	public BlastWavePickupDefaults blastWavePickupDefaults;
	public SpeedMutationPickupDefaults speedMutationPickupDefaults;
	public GrowthHormonePickupDefaults growthHormonePickupDefaults;
	public AbsorberPickupDefaults absorberPickupDefaults;
	public ViralAssimilationPickupDefaults viralAssimilationPickupDefaults;
}
	
	
// ---------------------- SCRIPTABLE OBJECT PARENTS --------------------
	
[System.Serializable]
public class GUIDefaults
{
	public float TapThreshold;
}
	
/// <summary>
/// Every field is a float, so the inherited Clone yields a fully independent copy.
/// </summary>
[System.Serializable]
public class GeneralDefaults : BasicClone
{
	public float ChanceOfSpecialMinion;
	public float PlayerProjectileLifespanSeconds;
	public float PlayerProjectileDecayIntervalSeconds;
	public float PlayerProjectileDecayMultiplier;
	public float EnemyProjectileLifespanSeconds;
	public float MinionProjectileLifespanSeconds;
	
	public float SMDWInitialSpawnBaseSeconds;
	public float SMDWInitialSpawnSecondsAdderPerLevel;
	public float SMDWRepeatingSpawnBaseSeconds;
	public float SMDWRepeatingSpawnSecondsAdderPerLevel;
	public float SMDWWarningSecondsBase;
	public float SMDWWarningSecondsAdderPerEpisode;
}

/// <summary>
/// Both fields are ints, so a clone shares nothing with the original.
/// </summary>
[System.Serializable]
public class EnemyLevelInfo : BasicClone
{
	public int Health;
	public int BaseDamage;
}
	
// -------------------- SCRIPTABLE OBJECT CHILDREN -------------------
	
[System.Serializable]
public class EnemyInfoClass : BasicClone
{	
	public enum ItemType
	{
		Any,
		ConsumableOnly,
		PickupOnly
	}
	
	/// <summary>
	/// Apart from the three non-serialized references, this class's fields are strings, numbers and
	/// enums, so a clone of the base class shares no mutable data.
	/// </summary>
	public string sPrefabLocation;
	//used for enemies!
	public float RecoverySeconds;
	public float PickupProbability;
	
	public ItemType TypeToDrop;
	public float MinCellMultiplier;
	public float MaxCellMultiplier;
	public float AttackDelay;
	
	public int NumberOfEvoPointsToDrop;
	public float ProbabilityToDropEvoPoints;
		
	/// <summary>
	/// Not checked against the field the object sits in; GetDefaultsByEnemyType returns by field,
	/// not by this value.
	/// </summary>
	public EnemyContainer.EnemyVariety variety;
	
	/// <summary>
	/// NonSerialized so only the concrete-typed fields redeclared in each subclass are saved; those
	/// fields hide these, and code holding an EnemyInfoClass reference reads these base fields
	/// instead.
	/// </summary>
	[System.NonSerialized]
	public EnemyMover myMover;
	[System.NonSerialized]
	public EnemyType myType;
	[System.NonSerialized]
	public EnemyAttack myAttack;
}
	
/// <summary>
/// Each of the eighteen enemy subclasses adds only its own mover, type and attack fields, and they
/// differ just in which three classes they pair.
/// </summary>
[System.Serializable]
public class DisciteDefaults : EnemyInfoClass
{
	public DrifterEnemyMover myMover;
	public DiscEnemyType myType;
	public OctoEnemyAttack myAttack;
}
	
[System.Serializable]
public class DiscetDefaults : EnemyInfoClass
{
	public StationaryEnemyMover myMover;
	public DiscEnemyType myType;
	public OctoEnemyAttack myAttack;
}
	
[System.Serializable]
public class DiscoidDefaults : EnemyInfoClass
{
	public HunterEnemyMover myMover;
	public DiscEnemyType myType;
	public CarrierEnemyAttack myAttack;
}
	
[System.Serializable]
public class AmoebaDefaults : EnemyInfoClass
{
	public DrifterEnemyMover myMover;
	public EnvEnemyType myType;
	public NoEnemyAttack myAttack;
}
	
[System.Serializable]
public class BlockerDefaults : EnemyInfoClass
{
	public StationaryEnemyMover myMover;
	public EnvEnemyType myType;
	public NoEnemyAttack myAttack;
}
	
[System.Serializable]
public class CiliaDefaults : EnemyInfoClass
{
	public StationaryEnemyMover myMover;
	public EnvEnemyType myType;
	public KamikazeEnemyAttack myAttack;
}
	
[System.Serializable]
public class HydriteDefaults : EnemyInfoClass
{
	public HunterEnemyMover myMover;
	public HydroEnemyType myType;
	public SingleEnemyAttack myAttack;
}
	
[System.Serializable]
public class HydroDefaults : EnemyInfoClass
{
	public DrifterEnemyMover myMover;
	public HydroEnemyType myType;
	public SingleEnemyAttack myAttack;
}
	
[System.Serializable]
public class HydroidDefaults : EnemyInfoClass
{
	public HunterEnemyMover myMover;
	public HydroEnemyType myType;
	public BurstEnemyAttack myAttack;
}
	
[System.Serializable]
public class KodenDefaults : EnemyInfoClass
{
	public StationaryEnemyMover myMover;
	public KodenEnemyType myType;
	public CarrierEnemyAttack myAttack;
}
	
[System.Serializable]
public class KodenoidDefaults : EnemyInfoClass
{
	public StationaryEnemyMover myMover;
	public KodenEnemyType myType;
	public BurstEnemyAttack myAttack;
}
	
[System.Serializable]
public class KodeniteDefaults : EnemyInfoClass
{
	public DrifterEnemyMover myMover;
	public KodenEnemyType myType;
	public TripleEnemyAttack myAttack;
}
	
[System.Serializable]
public class NitsDefaults : EnemyInfoClass
{
	public DrifterEnemyMover myMover;
	public NitEnemyType myType;
	public BurstEnemyAttack myAttack;
}
	
[System.Serializable]
public class NitsiteDefaults : EnemyInfoClass
{
	public StationaryEnemyMover myMover;
	public NitEnemyType myType;
	public TripleEnemyAttack myAttack;
}
	
[System.Serializable]
public class NitsoidDefaults : EnemyInfoClass
{
	public DrifterEnemyMover myMover;
	public NitEnemyType myType;
	public TripleEnemyAttack myAttack;
}
	
[System.Serializable]
public class GutwormDefaults : EnemyInfoClass
{
	public DrifterEnemyMover myMover;
	public WormEnemyType myType;
	public CarrierEnemyAttack myAttack;
}
	
[System.Serializable]
public class TapewormDefaults : EnemyInfoClass
{
	public DrifterEnemyMover myMover;
	public WormEnemyType myType;
	public KamikazeEnemyAttack myAttack;
}
	
[System.Serializable]
public class TapeyoungDefaults : EnemyInfoClass
{
	public HunterEnemyMover myMover;
	public WormEnemyType myType;
	public KamikazeEnemyAttack myAttack;
}
	
	
// -------------------- ITEM SCRIPTABLE OBJECT SETUPS ---------------------
	
[System.Serializable]
public class BasicItemDefaults : BasicClone
{
	public enum BasicItemType
	{
		Chemo,
		Mitosis,
		Catalyzer,
		AutoEvo,
		Devolution,
		Regenerator,
		Chemotaxis,
		Pickup
	}
	
	public string PrefabResourcesPath;
	public float DurationSeconds;
	public int Weight;
	public bool NotDroppedByBoss;
	public string sName;
	public string sDescription;
	public string sPopUpDescription;
	public int EvolutionStarCost;
	/// <summary>
	/// Set in the asset for each item, apart from the C# subclass; nothing in this class ties the
	/// two together.
	/// </summary>
	public BasicItemType Type;
}
	
[System.Serializable]
public class ConsumableDefaults : BasicItemDefaults
{
	public float IntervalSeconds;
	public float Multiplier;
}
	
/// <summary>
/// The seven consumable subclasses add no fields and differ from ConsumableDefaults only by type.
/// </summary>
[System.Serializable]
public class ChemoConsumableDefaults : ConsumableDefaults
{
}
	
[System.Serializable]
public class MitosisConsumableDefaults : ConsumableDefaults
{
}
	
[System.Serializable]
public class CatalyzerConsumableDefaults : ConsumableDefaults
{
}
	
[System.Serializable]
public class AutoEvoConsumableDefaults : ConsumableDefaults
{
}
	
[System.Serializable]
public class DevolutionConsumableDefaults : ConsumableDefaults
{
}
	
[System.Serializable]
public class RegeneratorConsumableDefaults : ConsumableDefaults
{
}
	
[System.Serializable]
public class ChemotaxisConsumableDefaults : ConsumableDefaults
{
}
	
/// <summary>
/// Adds nothing to BasicItemDefaults; among the pickup subclasses below, five add no fields and one
/// adds three.
/// </summary>
[System.Serializable]
public class PickupDefaults : BasicItemDefaults
{
}
	
[System.Serializable]
public class StunnerPickupDefaults : PickupDefaults
{
}
	
[System.Serializable]
public class ShellPickupDefaults : PickupDefaults
{
	/// <summary>
	/// Shell, Shield and Fence each declare their own MaximumHitsForShieldToTake rather than
	/// sharing a base, so code must read it through the concrete type.
	/// </summary>
	public int MaximumHitsForShieldToTake;
}
	
[System.Serializable]
public class RedCellPickupDefaults : PickupDefaults
{
}
	
[System.Serializable]
public class WhiteCellPickupDefaults : PickupDefaults
{
}
	
[System.Serializable]
public class StemCellPickupDefaults : PickupDefaults
{
}
	
[System.Serializable]
public class ShieldPickupDefaults : PickupDefaults
{
	public int MaximumHitsForShieldToTake;
}
	
[System.Serializable]
public class CaffeinePickupDefaults : PickupDefaults
{
	public float PlayerMovementSpeedMultiplier;
}
	
[System.Serializable]
public class FencePickupDefaults : PickupDefaults
{
	public int MaximumHitsForShieldToTake;
}
	
[System.Serializable]
public class BlastWavePickupDefaults : PickupDefaults
{
}
	
[System.Serializable]
public class SpeedMutationPickupDefaults : PickupDefaults
{
	public float PlayerAttackCooldownMultiplier;
}
	
[System.Serializable]
public class AbsorberPickupDefaults : PickupDefaults
{
	public float CellMultiplier;
}
	
[System.Serializable]
public class GrowthHormonePickupDefaults : PickupDefaults
{
	public int CellsToAward;
}
	
[System.Serializable]
public class ViralAssimilationPickupDefaults : PickupDefaults
{
	public int BonusPlayerPassiveAttack;
	public float PlayerPassiveDefenseMultiplier;
	/// <summary>
	/// A separate field from the CellMultiplier in AbsorberPickupDefaults; the two are set
	/// independently.
	/// </summary>
	public float CellMultiplier;
}
	
/// <summary>
/// One int and one float, so the inherited Clone gives a fully independent copy.
/// </summary>
[System.Serializable]
public class CellDefaults : BasicClone
{
	public int MoveFrameRate;
	public float AccelerationMultiplierPerFrame;
}
	
	
	
#endregion UNITY_ENUM_OVERRIDES
