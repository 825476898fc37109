/*
 * On impact, chains the projectile to one nearby collider on the masked layers. An enemy or enemy
 * projectile there gets a new player attack aimed at it, carrying scaled damage and an incremented
 * bounce count. A shock effect and a zap sound play for whichever collider is picked. The path's
 * SubsequentAttackCount caps how many links one projectile makes.
 */
using UnityEngine;

public class ChainLightningHitSpecial : PlayerSpecial
{
	/// <summary>
	/// Bits 13 and 14 select two physics layers; only colliders on those layers are searched.
	/// </summary>
	LayerMask thingsToHit = (1 << 14) | (1 << 13);
	public override void InitMesh()
	{
		InitMesh(MyPlayer.ShockerSpecialPrefab);
	}

	public override void SubsequentAttackOnImpact(PlayerProjectile projectile, Collider ignoreCollider)
	{
		// nBounceCount is raised by AttackNearbyEnemy on each link, so the chain stops once it
		// reaches the cap.
		if (projectile.nBounceCount < MyPlayer.Data.MyPath.SubsequentAttackCount)
		{
			Collider[] collidersHit = Physics.OverlapSphere(projectile.transform.position, GetSearchRadius(), thingsToHit);
			foreach (Collider c in collidersHit)
			{
				if (c != ignoreCollider)
				{
					Enemy hitEnemy = c.transform.GetComponent<Enemy>();
					if (hitEnemy != null)
					{
						AttackNearbyEnemy(c.transform, projectile, ignoreCollider);
					}
					else if(c.GetComponent<EnemyProjectile>())
					{
						AttackNearbyEnemy(c.transform, projectile, ignoreCollider);
					}
					LightningEffect.DoShock(projectile.transform, c.transform);
					Sound.PlayRandomCategorySound(Sound.eSoundID.eZap1);
					// Breaking here links only the first collider in the list other than
					// ignoreCollider, even when that collider is neither an enemy nor an enemy
					// projectile.
					break;
				}
			}
		}
	}

	private void AttackNearbyEnemy(Transform theEnemy, PlayerProjectile projectile, Collider ignoreCollider)
	{
		Vector3 direction = theEnemy.position - projectile.transform.position;
		// Z is dropped so the chained shot travels in the play plane.
		direction = new Vector3(direction.x, direction.y, 0).normalized;
		// Base 10 with multiplier 0.5 gives 5; base 1 gives (int)0.5 = 0, which skips the attack.
		int damage = (int)(projectile.nBaseDamage * MyPlayer.Data.MyPath.SubsequentAttackDamageMultiplier);
		if (damage > 0) // Note: We don't attack if we will result in 0 damage.
			MyPlayer.Attack(direction, projectile.transform.position, true, ignoreCollider, damage, ++projectile.nBounceCount);
	}

	private float GetSearchRadius()
	{
		// Grows 20% per Attack point: scale 2 with Attack 5 gives 2*(1+1) = 4.
		return MyPlayer.Data.MyPath.BaseExplosionScale * (1 + (MyPlayer.Data.Attack / 5f));
	}
	public override void Die(){}
}
