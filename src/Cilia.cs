/*
 * Sets up this enemy by cloning the global Cilia defaults, then cloning a StationaryEnemyMover,
 * EnvEnemyType and KamikazeEnemyAttack out of that copy.
 */
using UnityEngine;

public class Cilia : EnemyMob
{
	protected override void SetDefaults()
	{
		Defaults = (CiliaDefaults)GlobalManager.GetDefaults().enemies.ciliaDefaults.Clone();
		
		MyMover = (StationaryEnemyMover) ((CiliaDefaults)Defaults).myMover.Clone();
		MyType = (EnvEnemyType) ((CiliaDefaults)Defaults).myType.Clone();
		MyAttack = (KamikazeEnemyAttack) ((CiliaDefaults)Defaults).myAttack.Clone();
	}
}
