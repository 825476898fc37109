/*
 * Sets up this enemy by cloning the global Koden defaults, then cloning a StationaryEnemyMover,
 * KodenEnemyType and CarrierEnemyAttack out of that copy.
 */
using UnityEngine;

public class Koden : EnemyMob
{
	protected override void SetDefaults()
	{
		Defaults = (KodenDefaults)GlobalManager.GetDefaults().enemies.kodenDefaults.Clone();
		
		MyMover = (StationaryEnemyMover) ((KodenDefaults)Defaults).myMover.Clone();
		MyType = (KodenEnemyType) ((KodenDefaults)Defaults).myType.Clone();
		MyAttack = (CarrierEnemyAttack) ((KodenDefaults)Defaults).myAttack.Clone();
	}
}
