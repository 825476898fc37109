/*
 * Fires nothing itself and destroys any projectile handed to it. When its owner dies with spawning
 * enabled, it spawns a random number of enemies of the chosen variety. Init also makes the owner
 * die on passive contact.
 */
using UnityEngine;
using System;

[Serializable]
public class CarrierEnemyAttack : EnemyAttack
{
	public int MinEnemies;
	public int MaxEnemies;
	public EnemyContainer.EnemyVariety Variety;

	public GameManager MyManager;
	
	public override void Init(EnemyMob enemy)
	{
		base.Init(enemy);
		
		MyManager = GameManager.FindMe();
		bDiesOnPassiveAttack = true;
	}
	
	private void SpawnEnemies()
	{
		// The integer form of Random.Range excludes its upper bound, so the +1 makes MaxEnemies
		// reachable. For example, bounds of 2 and 4 give 2, 3 or 4.
		int enemiesToSpawn = UnityEngine.Random.Range(MinEnemies, MaxEnemies + 1);
    	EnemyInfoClass enemyInfo = GlobalManager.GetDefaults().enemies.GetDefaultsByEnemyType(Variety);

		MyEnemy.SpawnEnemies(enemiesToSpawn,enemyInfo);
	}
	
	public override void Attack(UnityEngine.Vector3 attackVector)
	{
		// do nothing
	}
	
	public override void Attack(UnityEngine.Vector3 attackVector, Projectile projectile)
	{
		projectile.Die();
	}
	
	public override void Die(bool shouldSpawnEnemies)
	{
		if (shouldSpawnEnemies)
		{
			SpawnEnemies();
		}
	}
}
