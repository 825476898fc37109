/*
 * Sets up this enemy by cloning the global Tapeyoung defaults, then cloning a HunterEnemyMover,
 * WormEnemyType and KamikazeEnemyAttack out of that copy.
 */
using UnityEngine;

public class Tapeyoung : EnemyMob
{
	protected override void SetDefaults()
	{
		Defaults = (TapeyoungDefaults)GlobalManager.GetDefaults().enemies.tapeyoungDefaults.Clone();
		
		MyMover = (HunterEnemyMover) ((TapeyoungDefaults)Defaults).myMover.Clone();
		MyType = (WormEnemyType) ((TapeyoungDefaults)Defaults).myType.Clone();
		MyAttack = (KamikazeEnemyAttack) ((TapeyoungDefaults)Defaults).myAttack.Clone();
	}
}
