/*
 * On impact, fires the path's SubsequentAttackCount new shots from the impact point. They fan out
 * about the Z axis from the projectile's velocity.
 */
using UnityEngine;

public class ClusterShotSpecial : PlayerSpecial
{
	public override void InitMesh()
	{
		InitMesh(MyPlayer.FighterSpecialPrefab);
	}

	public override void SubsequentAttackOnImpact(PlayerProjectile projectile, Collider ignoreCollider)
	{
		PerformClusterShot(projectile.transform.position, projectile.rigidbody.velocity, ignoreCollider);
	}

	private void PerformClusterShot(Vector3 position, Vector3 direction, Collider ignoreCollider)
	{
		for (int i = 0; i < MyPlayer.Data.MyPath.SubsequentAttackCount; i++)
		{
			// Shot i is rotated by i*Range/Count degrees. With Count 4 and Range 90 that is 0,
			// 22.5, 45 and 67.5 degrees, so the fan stops one step short of the full range.
			Vector3 shootDirection = Quaternion.Euler(0, 0, (float)i * MyPlayer.Data.MyPath.SubsequentAttackRange / MyPlayer.Data.MyPath.SubsequentAttackCount) * direction;
			shootDirection = new Vector3(shootDirection.x, shootDirection.y, 0).normalized;
			MyPlayer.Attack(shootDirection, position, false, ignoreCollider);
		}
	}
	
	public override void Die(){}
}
