/*
 * Projectile fired by enemies. It lives for the configured enemy lifespan, doubles its scale at
 * Start, and damages the player or minion defenders it touches, unless the player's special
 * reflects it.
 */
using UnityEngine;

public class EnemyProjectile : Projectile
{	
	public override void SetDestroyTime()
	{
		fTargetDestroyTime = Time.time + GlobalManager.GetDefaults().generalDefaults.EnemyProjectileLifespanSeconds;
	}
	
	public override void Init()
	{
		// The base Start calls this once, so each projectile's scale is doubled exactly once.
		Vector3 vScale = transform.localScale;
		vScale *= 2.0F;
		transform.localScale = vScale;
	}
	
	void OnTriggerEnter(Collider collider)
	{
		PlayerDefender MyPlayerDefender = collider.gameObject.GetComponent<PlayerDefender>();
		if(MyPlayerDefender != null)
		{
			// Trigger hits never destroy the projectile; it deals damage or is reflected, then
			// keeps flying.
			if(MyPlayerDefender.MyPlayer.Special.ShouldEnemyProjectileDie(this) == true) {
				MyPlayerDefender.MyPlayer.TakeDamage(nBaseDamage, false);
			} else {
				MyPlayerDefender.MyPlayer.Special.ReflectEnemyProjectile( this );
			}
			return;
		}

		MinionDefender myMinionDefender = collider.gameObject.GetComponent<MinionDefender>();
		if(myMinionDefender != null)
		{
			myMinionDefender.MyMinion.TakeDamage(nBaseDamage);
			return;
		}
	}
	
	void OnCollisionEnter(Collision collider)
	{
		// Any collision destroys the projectile except when the player's special reflects it;
		// minion hits and unrelated hits also kill it.
		bool shouldDie = true;
		PlayerDefender MyPlayerDefender = collider.gameObject.GetComponent<PlayerDefender>();
		if(MyPlayerDefender != null)
		{
			if(MyPlayerDefender.MyPlayer.Special.ShouldEnemyProjectileDie(this) == true) {
				MyPlayerDefender.MyPlayer.TakeDamage(nBaseDamage, false);
				shouldDie = true;
			} else {
				MyPlayerDefender.MyPlayer.Special.ReflectEnemyProjectile( this );
				shouldDie = false;
			}
		}
		else
		{
			MinionDefender MyMinionDefender = collider.gameObject.GetComponent<MinionDefender>();
			if(MyMinionDefender != null)
			{
				MyMinionDefender.MyMinion.TakeDamage(nBaseDamage);
			}
		}
		
		if(shouldDie)
		{
			Die();
		}
	}
	
}
