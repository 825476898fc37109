/*
 * Sets up this enemy by cloning the global Discoid defaults, then cloning a HunterEnemyMover,
 * DiscEnemyType and CarrierEnemyAttack out of that copy.
 */
using UnityEngine;

public class Discoid : EnemyMob
{
	protected override void SetDefaults()
	{
		Defaults = (DiscoidDefaults)GlobalManager.GetDefaults().enemies.discoidDefaults.Clone();
		
		MyMover = (HunterEnemyMover) ((DiscoidDefaults)Defaults).myMover.Clone();
		MyType = (DiscEnemyType) ((DiscoidDefaults)Defaults).myType.Clone();
		MyAttack = (CarrierEnemyAttack) ((DiscoidDefaults)Defaults).myAttack.Clone();
	}
}
