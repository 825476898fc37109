/*
 * Sets up this enemy by cloning the global Tapeworm defaults, then cloning a DrifterEnemyMover,
 * WormEnemyType and KamikazeEnemyAttack out of that copy.
 */
using UnityEngine;

public class Tapeworm : EnemyMob
{
	protected override void SetDefaults()
	{
		Defaults = (TapewormDefaults)GlobalManager.GetDefaults().enemies.tapewormDefaults.Clone();
		
		MyMover = (DrifterEnemyMover) ((TapewormDefaults)Defaults).myMover.Clone();
		MyType = (WormEnemyType) ((TapewormDefaults)Defaults).myType.Clone();
		MyAttack = (KamikazeEnemyAttack) ((TapewormDefaults)Defaults).myAttack.Clone();
	}
}
