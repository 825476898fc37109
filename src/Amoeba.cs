/*
 * Sets up this enemy by cloning the global Amoeba defaults, then cloning a DrifterEnemyMover,
 * EnvEnemyType and NoEnemyAttack out of that copy.
 */
using UnityEngine;


public class Amoeba : EnemyMob
{
	protected override void SetDefaults()
	{
		Defaults = (AmoebaDefaults)GlobalManager.GetDefaults().enemies.amoebaDefaults.Clone();
		
		MyMover = (DrifterEnemyMover) ((AmoebaDefaults)Defaults).myMover.Clone();
		MyType = (EnvEnemyType) ((AmoebaDefaults)Defaults).myType.Clone();
		MyAttack = (NoEnemyAttack) ((AmoebaDefaults)Defaults).myAttack.Clone();
	}
}
