/*
 * Sets up this enemy by cloning the global Kodenoid defaults, then cloning a StationaryEnemyMover,
 * KodenEnemyType and BurstEnemyAttack out of that copy.
 */
using UnityEngine;

public class Kodenoid : EnemyMob
{
	protected override void SetDefaults()
	{
		Defaults = (KodenoidDefaults)GlobalManager.GetDefaults().enemies.kodenoidDefaults.Clone();
		
		MyMover = (StationaryEnemyMover) ((KodenoidDefaults)Defaults).myMover.Clone();
		MyType = (KodenEnemyType) ((KodenoidDefaults)Defaults).myType.Clone();
		MyAttack = (BurstEnemyAttack) ((KodenoidDefaults)Defaults).myAttack.Clone();
	}
}
