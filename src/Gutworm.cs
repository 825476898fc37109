/*
 * Sets up this enemy by cloning the global Gutworm defaults, then cloning a DrifterEnemyMover,
 * WormEnemyType and CarrierEnemyAttack out of that copy.
 */
using UnityEngine;

public class Gutworm : EnemyMob
{
	protected override void SetDefaults()
	{
		Defaults = (GutwormDefaults)GlobalManager.GetDefaults().enemies.gutwormDefaults.Clone();
		
		MyMover = (DrifterEnemyMover) ((GutwormDefaults)Defaults).myMover.Clone();
		MyType = (WormEnemyType) ((GutwormDefaults)Defaults).myType.Clone();
		MyAttack = (CarrierEnemyAttack) ((GutwormDefaults)Defaults).myAttack.Clone();
	}
}
