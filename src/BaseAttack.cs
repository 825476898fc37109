/*
 * Holds the state and behavior that attacks share: a force magnitude, a frozen flag that blocks
 * attacking, the rules for passive contact, and helpers that push and rotate projectiles.
 */
using UnityEngine;
using System;

[Serializable]
public class BaseAttack : BasicClone
{
	#region Variables
	public float Speed;
	[NonSerialized]
	public bool bIsAttacking;
	[NonSerialized]
	public GameObject AttackTarget;
	[NonSerialized]
	public bool bDiesOnPassiveAttack;
	[NonSerialized]
	public bool bDealsPassiveAttack = true;
	
	protected bool bIsAlive = true;
	#endregion
	
	#region Methods
	/// <summary>
	/// Pushes the given projectile toward AttackTarget when one is set, and otherwise along
	/// attackVector. Because the direction is normalized, only Speed sets the size of the force.
	/// Nothing happens while frozen.
	/// </summary>
	public virtual void Attack(Vector3 attackVector, Projectile projectile)
	{
		if (bIsAlive)
		{
			if (AttackTarget == null)
			{
				projectile.rigidbody.AddForce(attackVector.normalized * Speed);
			}
			else
			{
				projectile.rigidbody.AddForce((AttackTarget.transform.position - projectile.transform.position).normalized * Speed);
			}
		}
	}
	
	public virtual void Freeze(bool freeze)
	{
		bIsAlive = !freeze;
	}
	
	public virtual bool IsFrozen()
	{
		return !bIsAlive;
	}
	
	public virtual void Die()
	{
		Die(true);
	}
	
	public virtual void Die(bool shouldSpawnEnemies)
	{
	}
	
	
	/// <summary>
	/// Points the projectile's up axis along the new vector, flips it 180 degrees about Y, and then
	/// puts back the Z roll it had before.
	/// </summary>
	protected void OrientProjectile(Projectile projectile, Vector3 newAttackVector)
	{
		float oldRot = projectile.transform.localRotation.eulerAngles.z;
		
		Quaternion rotation = Quaternion.FromToRotation(Vector3.up, newAttackVector);
		rotation *= Quaternion.Euler(0, 180, oldRot);
		
		projectile.transform.localRotation = rotation;
	}
	#endregion
}
