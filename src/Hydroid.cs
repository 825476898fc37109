/*
 * Sets up this enemy by cloning the global Hydroid defaults, then cloning a HunterEnemyMover,
 * HydroEnemyType and BurstEnemyAttack out of that copy.
 */
using UnityEngine;

public class Hydroid : EnemyMob
{
	protected override void SetDefaults()
	{
		Defaults = (HydroidDefaults)GlobalManager.GetDefaults().enemies.hydroidDefaults.Clone();
		
		MyMover = (HunterEnemyMover) ((HydroidDefaults)Defaults).myMover.Clone();
		MyType = (HydroEnemyType) ((HydroidDefaults)Defaults).myType.Clone();
		MyAttack = (BurstEnemyAttack) ((HydroidDefaults)Defaults).myAttack.Clone();
	}
}
