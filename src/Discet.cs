/*
 * Sets up this enemy by cloning the global Discet defaults, then cloning a StationaryEnemyMover,
 * DiscEnemyType and OctoEnemyAttack out of that copy.
 */
using UnityEngine;

public class Discet : EnemyMob
{
	protected override void SetDefaults()
	{
		Defaults = (DiscetDefaults)GlobalManager.GetDefaults().enemies.discetDefaults.Clone();
		
		MyMover = (StationaryEnemyMover) ((DiscetDefaults)Defaults).myMover.Clone();
		MyType = (DiscEnemyType) ((DiscetDefaults)Defaults).myType.Clone();
		MyAttack = (OctoEnemyAttack) ((DiscetDefaults)Defaults).myAttack.Clone();
	}
}
