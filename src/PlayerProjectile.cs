/*
 * Player shot whose damage decays over time and whose hits defer to the player's Special. The
 * Special decides whether the shot survives, may spawn follow-up attacks and explosions, and
 * modifies enemy damage. Trigger and collision contacts run nearly the same checks, but collisions
 * treat enemy projectiles separately and restore the launch velocity when the shot survives.
 */
using UnityEngine;
using System.Collections;

public class PlayerProjectile : Projectile
{	
	public Player MyPlayer;
	public Collider IgnoreCollider;
	public int nBounceCount = 0;
	public Vector3 startVel;
	
	public override void SetDestroyTime()
	{
		fTargetDestroyTime = Time.time + GlobalManager.GetDefaults().generalDefaults.PlayerProjectileLifespanSeconds;
	}
	
	/// <summary>
	/// startVel is kept so a surviving shot can resume this velocity after a physics bounce.
	/// </summary>
	public void SetVelocity(Vector3 vel) {
		startVel = vel;
		rigidbody.velocity = vel;
	}
	
	public void Init(Player player, int baseDamage, float projectileScale)
	{
		base.Init(baseDamage, projectileScale);
		Init(player, baseDamage, projectileScale, true, null, 0);
	}
	
	public void Init(Player player, int baseDamage, float projectileScale, bool canBounce, Collider ignoreCollider, int bounceCount)
	{
		base.Init(baseDamage, projectileScale);
		nBounceCount = bounceCount;
		MyPlayer = player;
		bCanBounce = canBounce;
		IgnoreCollider = ignoreCollider;
		StartCoroutine(Decay());
	}
	
	/// <summary>
	/// Each decay interval, damage is multiplied and truncated; with a multiplier of 0.5, 10
	/// becomes 5, 2, 1, then 0, and the loop ends.
	/// </summary>
	IEnumerator Decay()
	{
		while(nBaseDamage > 0)
		{
			yield return new WaitForSeconds(GlobalManager.GetDefaults().generalDefaults.PlayerProjectileDecayIntervalSeconds);
			nBaseDamage = (int)(nBaseDamage * GlobalManager.GetDefaults().generalDefaults.PlayerProjectileDecayMultiplier);
		}
	}

	void OnTriggerEnter(Collider collider)
	{
		// Shots pass through the ignored collider and their own player. Contact with anything
		// other than an enemy or an enemy projectile kills the shot.
		if( collider != IgnoreCollider && collider != MyPlayer.collider )
		{
			bool shouldDie = true;
			Enemy MyEnemy = collider.transform.GetComponent<Enemy>();
			if(MyEnemy != null || collider.GetComponent<EnemyProjectile>() != null)
			{
				shouldDie = MyPlayer.Special.ShouldPlayerProjectileDie(this);
				if(bCanBounce)
				{
					MyPlayer.Special.SubsequentAttackOnImpact(this, collider);
				}
				if(MyEnemy != null)
				{
					MyEnemy.TakeDamage(nBaseDamage, false, MyPlayer.Special);
				}
				
				MyPlayer.Special.SubsequentExplosionOnImpact(this, collider);
			}
			
			if(shouldDie == true)
			{
				Die();
			}
		}
	}
	
	void OnCollisionEnter(Collision collision)
	{
		Collider collider = collision.collider;
		if( collider != IgnoreCollider && collider != MyPlayer.collider )
		{
			bool shouldDie = true;
			Enemy MyEnemy = collider.transform.GetComponent<Enemy>();
			if(MyEnemy != null || collider.GetComponent<EnemyProjectile>() != null)
			{
				if(MyEnemy != null)
				{
					shouldDie = MyPlayer.Special.ShouldPlayerProjectileDie(this);
				}
				else
				{
					shouldDie = MyPlayer.Special.ShouldEnemyProjectileKillPlayerProjectile();
				}
				
				if(bCanBounce)
				{
					MyPlayer.Special.SubsequentAttackOnImpact(this, collider);
				}
				if(MyEnemy != null)
				{
					MyEnemy.TakeDamage(nBaseDamage, false, MyPlayer.Special);
				}
				
				MyPlayer.Special.SubsequentExplosionOnImpact(this, collider);
			}
			
			// Contacts on layer 24 or TransparentFX neither kill nor redirect the shot.
			if(collider.gameObject.layer != 24 
				&& collider.gameObject.layer != LayerMask.NameToLayer("TransparentFX")) {
				if(shouldDie == true)
				{
					Die();
				}
				else
				{
					// Resetting to startVel undoes the deflection the physics engine applied in
					// the collision.
					rigidbody.velocity = startVel;
				}
			}
		}
	}
}
