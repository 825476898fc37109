/*
 * Sets up this enemy by cloning the global Nitsite defaults, then cloning a StationaryEnemyMover,
 * NitEnemyType and TripleEnemyAttack out of that copy.
 */
using UnityEngine;

public class Nitsite : EnemyMob
{
	protected override void SetDefaults()
	{
		Defaults = (NitsiteDefaults)GlobalManager.GetDefaults().enemies.nitsiteDefaults.Clone();
		
		MyMover = (StationaryEnemyMover) ((NitsiteDefaults)Defaults).myMover.Clone();
		MyType = (NitEnemyType) ((NitsiteDefaults)Defaults).myType.Clone();
		MyAttack = (TripleEnemyAttack) ((NitsiteDefaults)Defaults).myAttack.Clone();
	}
}
