/*
 * Enlarges player shots by a factor of 1.5 plus a tenth of Attack, so Attack 5 scales a shot by 2.
 * Enemy projectiles no longer destroy these shots.
 */
using UnityEngine;

public class BigShotSpecial : PlayerSpecial
{

	public override float IncreaseSizeOfShot(float baseScale)
	{
		return baseScale*(1.5f + (MyPlayer.Data.Attack/10f));
	}

	public override void InitMesh()
	{
		InitMesh(MyPlayer.TankSpecialPrefab);
	}

	public override bool ShouldEnemyProjectileKillPlayerProjectile()
	{
		return false;
	}
	
	public override void Die(){}
}
