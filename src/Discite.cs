/*
 * Sets up this enemy by cloning the global Discite defaults, then cloning a DrifterEnemyMover,
 * DiscEnemyType and OctoEnemyAttack out of that copy.
 */
using UnityEngine;

public class Discite : EnemyMob
{
	protected override void SetDefaults()
	{
		Defaults = (DisciteDefaults)GlobalManager.GetDefaults().enemies.disciteDefaults.Clone();
		
		MyMover = (DrifterEnemyMover) ((DisciteDefaults)Defaults).myMover.Clone();
		MyType = (DiscEnemyType) ((DisciteDefaults)Defaults).myType.Clone();
		MyAttack = (OctoEnemyAttack) ((DisciteDefaults)Defaults).myAttack.Clone();
	}
}
