/*
 * Fires eight projectiles at once, spreading the given direction in equal steps around Z, and
 * plays one sound for the whole volley.
 */
using UnityEngine;
using System;

[Serializable]
public class OctoEnemyAttack : EnemyAttack
{
	public override void Attack(UnityEngine.Vector3 attackVector)
	{
		if (bIsAlive)
		{
			for (int i = 0; i < 8; ++i)
			{
				Projectile projectile = MyEnemy.CloneProjectile();
				
				// The angle uses integer math, giving 0, 45, 90 and so on up to 315 degrees. Z is
				// then zeroed so every shot stays in the XY plane.
				Vector3 newAttackVector = Quaternion.Euler(0, 0, i * 360 / 8) * attackVector;
				newAttackVector = new Vector3(newAttackVector.x, newAttackVector.y, 0);
				
				OrientProjectile(projectile, newAttackVector);
				projectile.rigidbody.AddForce(newAttackVector.normalized * Speed);
			}
			
			Sound.PlaySound(Sound.eSoundID.eEnemyAttack0, 0.2f, false, Sound.eChannels.eFX);
		}
	}
}
