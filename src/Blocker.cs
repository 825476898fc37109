/*
 * Sets up this enemy by cloning the global Blocker defaults, then cloning a StationaryEnemyMover,
 * EnvEnemyType and NoEnemyAttack out of that copy.
 */
using UnityEngine;

public class Blocker : EnemyMob
{
	protected override void SetDefaults()
	{
		Defaults = (BlockerDefaults)GlobalManager.GetDefaults().enemies.blockerDefaults.Clone();
		
		MyMover = (StationaryEnemyMover) ((BlockerDefaults)Defaults).myMover.Clone();
		MyType = (EnvEnemyType) ((BlockerDefaults)Defaults).myType.Clone();
		MyAttack = (NoEnemyAttack) ((BlockerDefaults)Defaults).myAttack.Clone();
	}
}
