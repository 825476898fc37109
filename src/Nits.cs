/*
 * Sets up this enemy by cloning the global Nits defaults, then cloning a DrifterEnemyMover,
 * NitEnemyType and BurstEnemyAttack out of that copy.
 */
using UnityEngine;

public class Nits : EnemyMob
{
	protected override void SetDefaults()
	{
		Defaults = (NitsDefaults)GlobalManager.GetDefaults().enemies.nitsDefaults.Clone();
		
		MyMover = (DrifterEnemyMover) ((NitsDefaults)Defaults).myMover.Clone();
		MyType = (NitEnemyType) ((NitsDefaults)Defaults).myType.Clone();
		MyAttack = (BurstEnemyAttack) ((NitsDefaults)Defaults).myAttack.Clone();
	}
}
