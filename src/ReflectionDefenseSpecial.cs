/*
 * Gives enemy projectiles a rising chance to avoid being killed. ReflectEnemyProjectile turns such
 * a projectile into the player's own shot, carrying damage from Defense and Attack, and resets the
 * chance.
 */
using UnityEngine;

public class ReflectionDefenseSpecial : PlayerSpecial
{
	/// <summary>
	/// Current chance, reset to the path's BaseSpecialChance on Init and after each reflection.
	/// </summary>
	private float fChanceOfSpecial;

	public override void Init(Player player)
	{
		base.Init(player);
		fChanceOfSpecial = MyPlayer.Data.MyPath.BaseSpecialChance;
		Debug.Log("Starting reflector");
	}

	public override void InitMesh()
	{
		InitMesh(MyPlayer.ReflectorSpecialPrefab);
	}

    public override void ReflectEnemyProjectile(EnemyProjectile projectile)
    {
        GameObject newProjectileObject = projectile.gameObject;
        // Stopping its coroutines first keeps the old EnemyProjectile logic from running while
        // Destroy is still pending.
        projectile.StopAllCoroutines();
        Object.Destroy(projectile);
        // Moving the same GameObject onto the PlayerAttack layer keeps its transform, mesh and
        // scale, so the reflected shot looks identical.
        newProjectileObject.layer = LayerMask.NameToLayer("PlayerAttack");
        PlayerProjectile newProjectile = newProjectileObject.AddComponent<PlayerProjectile>();
        newProjectile.Init(MyPlayer, ReflectDamage(), newProjectileObject.transform.localScale.x);
		fChanceOfSpecial = MyPlayer.Data.MyPath.BaseSpecialChance;
    }

    private int ReflectDamage()
	{
		//reflector damages based off its base damage
		// mix of def/att will affect the power on the reflected projectile
		return (int)(MyPlayer.ActiveAttackDamage()* ((MyPlayer.Data.Defense + MyPlayer.Data.Attack)/4f));
	}

	public override bool ShouldEnemyProjectileDie(Projectile projectile)
	{
		// The chance doubles before each check: from base 0.1, the checks use 0.2, 0.4 and 0.8,
		// and once it passes 0.999 this always returns false.
		float hit = UnityEngine.Random.Range(0f, .999f);
		fChanceOfSpecial *= 2;
		return hit > fChanceOfSpecial;
	}
}
