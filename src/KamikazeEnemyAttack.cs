/*
 * Never fires. It clears the attacking flag, destroys any projectile handed to it, and Init makes
 * the owning enemy die on passive contact.
 */
using UnityEngine;
using System;

[Serializable]
public class KamikazeEnemyAttack : EnemyAttack
{
	public override void Init(EnemyMob enemy)
	{
		base.Init(enemy);
		
		bDiesOnPassiveAttack = true;
	}
	
	public override void Attack(UnityEngine.Vector3 attackVector)
	{
		bIsAttacking = false;
	}
	
	public override void Attack(UnityEngine.Vector3 attackVector, Projectile projectile)
	{
		bIsAttacking = false;
		projectile.Die();
	}
}
