/*
 * Base special with a default no-op or pass-through hook for each effect. Subclasses override only
 * the hooks they change. Init stores the player and builds the mesh. The mesh prefab also supplies
 * the player's projectile and the renderer the shield manager recolors, so the choice of prefab
 * fixes the look, the shots and the shield decal together.
 */
using UnityEngine;


public class PlayerSpecial
{
	public Player MyPlayer;
	private bool bLocked=false;

	public bool LockedStatus
	{
		set
		{
			bLocked = value;
		}
		get
		{
			return bLocked;
		}
	}

    public virtual void Init(Player player)
    {
        MyPlayer = player;
        // InitMesh is virtual, so a subclass's prefab choice applies here, and MyPlayer must be
        // set first because InitMesh reads from it.
        InitMesh();
    }

    public virtual void InitMesh()
    {
			InitMesh(MyPlayer.NoSpecialPrefab);
    }

	protected void InitMesh(GameObject meshPrefab)
	{
		// The prefab must carry a PlayerSpecialPrefab component; otherwise prefabObj is null and
		// the two calls below fail.
		GameObject meshObject = (GameObject)GameObject.Instantiate(meshPrefab);
		meshObject.transform.parent = MyPlayer.transform;
		meshObject.transform.localPosition = new Vector3(0f, 0f, .5f);
		// This replaces the player's myRenderer reference with the new object, so the mesh is
		// expected to be built once per special.
		MyPlayer.myRenderer = meshObject;
		PlayerSpecialPrefab prefabObj = meshObject.GetComponent<PlayerSpecialPrefab>();
		MyPlayer.theAttacker.SetProjectile(prefabObj.myProjectile);
		// Passes the prefab's decal renderer to the shield manager, which saves that renderer's
		// current _Decal texture to restore later.
		MyPlayer.MyShieldManager.Init(prefabObj.MyDecalGO);
	}

    public virtual void PlayerWasHit(int damage)
    {
		return;
    }

    public virtual bool ShouldEnemyProjectileKillPlayerProjectile()
    {
        // Defaults keep stock rules: enemy shots destroy player shots, and both kinds of
        // projectile die on contact.
        return true;
    }

	public virtual bool ShouldEnemyProjectileDie(Projectile projectile)
	{	
		return true;
	}

	public virtual bool ShouldPlayerProjectileDie(Projectile projectile)
	{
		return true;
	}

    public virtual float CellsMultiplier()
    {
        return 1;
    }

	public virtual float CompanionSharePercent(float basePercent)
	{
		return basePercent;
	}

	public virtual void ChildMinionDied()
	{
		
	}

    public virtual void ReflectEnemyProjectile(EnemyProjectile projectile)
    {
        
    }

    public virtual float IncreaseSizeOfShot(float baseScale)
    {
        return baseScale;
    }

	public virtual float ReduceCooldownBy()
	{
		return 0f;
	}

	public virtual void SubsequentAttackOnImpact(PlayerProjectile projectile, Collider ignoreCollider)
	{
		return;
	}

	public virtual void SubsequentExplosionOnImpact(PlayerProjectile playerProjectile, Collider primeCollider)
	{
		return;
	}

	/// <summary>
	/// Pass-through default: the damage is returned unchanged whatever the count.
	/// </summary>
	public virtual int ConsecutiveAttack(int damage, int count)
	{
		return damage;
	}

	public virtual int CriticalAttack(int damage)
	{
		return damage;
	}

	public virtual void Die()
	{
		
	}

	public virtual void RegenerationComplete()
	{
		
	}
}
