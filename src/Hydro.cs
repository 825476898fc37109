/*
 * Sets up this enemy by cloning the global Hydro defaults, then cloning a DrifterEnemyMover,
 * HydroEnemyType and SingleEnemyAttack out of that copy.
 */
using UnityEngine;

public class Hydro : EnemyMob
{
	protected override void SetDefaults()
	{
		Defaults = (HydroDefaults)GlobalManager.GetDefaults().enemies.hydroDefaults.Clone();
		
		MyMover = (DrifterEnemyMover) ((HydroDefaults)Defaults).myMover.Clone();
		MyType = (HydroEnemyType) ((HydroDefaults)Defaults).myType.Clone();
		MyAttack = (SingleEnemyAttack) ((HydroDefaults)Defaults).myAttack.Clone();
	}
}
