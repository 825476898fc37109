/*
 * On impact, a projectile gets one bounce: its lifespan is renewed, bCanBounce is cleared and its
 * damage is multiplied. ShouldPlayerProjectileDie then reports true for it.
 */
using UnityEngine;

public class BounceShotSpecial : PlayerSpecial
{
	public override void SubsequentAttackOnImpact(PlayerProjectile projectile, Collider ignoreCollider)
	{
		projectile.GiveMeLife(GlobalManager.GetDefaults().generalDefaults.PlayerProjectileLifespanSeconds);
		projectile.bCanBounce = false;
		// Attack 2 gives a factor of 2*2+1 = 5, so 10 base damage becomes 50.
		projectile.nBaseDamage *= (int)(2f * MyPlayer.Data.Attack + 1);
	}

	public override void InitMesh()
	{
		InitMesh(MyPlayer.PiercerSpecialPrefab);
	}

	public override bool ShouldPlayerProjectileDie(Projectile projectile)
	{
		return !projectile.bCanBounce;
	}
}
