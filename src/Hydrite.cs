/*
 * Sets up this enemy by cloning the global Hydrite defaults, then cloning a HunterEnemyMover,
 * HydroEnemyType and SingleEnemyAttack out of that copy.
 */
using UnityEngine;

public class Hydrite : EnemyMob
{
	protected override void SetDefaults()
	{
		Defaults = (HydriteDefaults)GlobalManager.GetDefaults().enemies.hydriteDefaults.Clone();
		
		MyMover = (HunterEnemyMover) ((HydriteDefaults)Defaults).myMover.Clone();
		MyType = (HydroEnemyType) ((HydriteDefaults)Defaults).myType.Clone();
		MyAttack = (SingleEnemyAttack) ((HydriteDefaults)Defaults).myAttack.Clone();
	}
}
