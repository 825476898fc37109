/*
 * On impact, applies area damage around the projectile.
 */
using UnityEngine;

public class ExplosiveShotSpecial : PlayerSpecial
{
	LayerMask thingsToHit = (1 << 14) | (1 << 13);
	public override void InitMesh()
	{
		InitMesh(MyPlayer.BlasterSpecialPrefab);
	}

	public override void SubsequentExplosionOnImpact(PlayerProjectile playerProjectile, Collider primeCollider)
	{
		// Every enemy in the radius except primeCollider takes the projectile's full base damage,
		// and every enemy projectile in it is destroyed.
		Collider[] collidersHit = Physics.OverlapSphere(playerProjectile.transform.position, GetExplosionRadius(playerProjectile), thingsToHit);
		foreach (Collider c in collidersHit)
		{
			if (c != primeCollider)
			{
				//perform damage
				Enemy e = c.transform.GetComponent<Enemy>();
				if (e != null)
				{
					e.TakeDamage(playerProjectile.nBaseDamage, false);
				}
				else
				{
					EnemyProjectile p = c.GetComponent<EnemyProjectile>();
					if (p != null)
					{
						// Only colliders without an Enemy component reach this check, so an object
						// with both components is damaged, not killed.
						p.Die();
					}
				}
			}
		}
	}

	private float GetExplosionRadius(PlayerProjectile playerProjectile)
	{
		// Same formula as the chain lightning radius: scale 3 with Attack 10 gives 3*(1+2) = 9.
		return MyPlayer.Data.MyPath.BaseExplosionScale * (1 + (MyPlayer.Data.Attack / 5f));
	}
	public override void Die(){}
}
