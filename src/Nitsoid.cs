/*
 * Sets up this enemy by cloning the global Nitsoid defaults, then cloning a DrifterEnemyMover,
 * NitEnemyType and TripleEnemyAttack out of that copy.
 */
using UnityEngine;

public class Nitsoid : EnemyMob
{
	protected override void SetDefaults()
	{
		Defaults = (NitsoidDefaults)GlobalManager.GetDefaults().enemies.nitsoidDefaults.Clone();
		
		MyMover = (DrifterEnemyMover) ((NitsoidDefaults)Defaults).myMover.Clone();
		MyType = (NitEnemyType) ((NitsoidDefaults)Defaults).myType.Clone();
		MyAttack = (TripleEnemyAttack) ((NitsoidDefaults)Defaults).myAttack.Clone();
	}
}
