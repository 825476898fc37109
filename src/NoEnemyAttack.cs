/*
 * Does nothing at all. It fires no shots, destroys any projectile handed to it, and Init turns off
 * damage on passive contact.
 */
using UnityEngine;
using System;

[Serializable]
public class NoEnemyAttack : EnemyAttack
{
	public override void Init(EnemyMob enemy)
	{
		base.Init(enemy);
		
		bDealsPassiveAttack = false;
	}
	
	public override void Attack(UnityEngine.Vector3 attackVector)
	{
		// do nothing
	}
	
	public override void Attack(UnityEngine.Vector3 attackVector, Projectile projectile)
	{
		projectile.Die();
	}
}
