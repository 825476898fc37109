/*
 * Provides the default projectile attack. Init must be called with the owning enemy first. Each
 * Attack then clones a projectile from that enemy, pushes it toward the target or along the given
 * direction at Speed, orients it, shifts its depth and plays the attack sound.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyAttack : BaseAttack
{
	#region Variables
	protected EnemyMob MyEnemy;
	#endregion
	
	#region Methods
	public virtual void Init(EnemyMob enemy)
	{
		MyEnemy = enemy;
	}
	
	public virtual void Attack(Vector3 attackVector)
	{
		Attack(attackVector, 0.0f);
	}
	
	public virtual void Attack(Vector3 attackVector, float zDepthOffset)
	{
		if (bIsAlive)
		{
			Projectile projectile = MyEnemy.CloneProjectile();
			
			Vector3 newAttackVector;
			if (AttackTarget == null)
			{
				// The force vector is kept so the projectile can be turned to face its direction
				// of travel.
				newAttackVector = attackVector.normalized * Speed;
				projectile.rigidbody.AddForce(newAttackVector);
			}
			else
			{
				newAttackVector = (AttackTarget.transform.position - projectile.transform.position).normalized * Speed;
				projectile.rigidbody.AddForce(newAttackVector);
			}
			
			OrientProjectile(projectile, newAttackVector);
			// The shift is in local Z only. BurstEnemyAttack passes a value that grows with each
			// shot.
			projectile.transform.localPosition = new Vector3(projectile.transform.localPosition.x, projectile.transform.localPosition.y, projectile.transform.localPosition.z + zDepthOffset);
			
			Sound.PlaySound(Sound.eSoundID.eEnemyAttack0, 0.2f, false, Sound.eChannels.eFX);
		}
	}
	#endregion
}
