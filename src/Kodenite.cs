/*
 * Sets up this enemy by cloning the global Kodenite defaults, then cloning a DrifterEnemyMover,
 * KodenEnemyType and TripleEnemyAttack out of that copy.
 */
using UnityEngine;

public class Kodenite : EnemyMob
{
	protected override void SetDefaults()
	{
		Defaults = (KodeniteDefaults)GlobalManager.GetDefaults().enemies.kodeniteDefaults.Clone();
		
		MyMover = (DrifterEnemyMover) ((KodeniteDefaults)Defaults).myMover.Clone();
		MyType = (KodenEnemyType) ((KodeniteDefaults)Defaults).myType.Clone();
		MyAttack = (TripleEnemyAttack) ((KodeniteDefaults)Defaults).myAttack.Clone();
	}
}
