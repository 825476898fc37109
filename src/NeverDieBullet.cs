/*
 * An enemy bullet that lives until a player projectile hits it. It hurts players and minions it
 * touches and turns toward the player on every second collision. On death it drops cells and any
 * chosen item and calls StomachMan.StomachGuyDied. SendMe launches it and sets its facing, and
 * leaving a collision realigns the facing with the new velocity.
 */
using UnityEngine;

public class NeverDieBullet : EnemyProjectile
{
	int bounceCount = 0;
	public bool bReadyToDie = false;
	
	void Start()
	{			
		// This Start replaces Projectile's, so the timed self-destruct never starts and the bullet
		// lasts until something kills it; the stop by name has nothing to stop.
		StopCoroutine("DestroyMe");
		
		RoomGenerator room = GameManager.FindMe().GetCurrentRoom();
		// Using the room's 0.01 setting, the bullet may be given a random item, which Die later
		// spawns.
		if(room.ShouldEnemyChooseItem(0.01f))
		{
			GetComponent<Enemy>().ItemSpawner = room.ChooseRandomItem(EnemyInfoClass.ItemType.Any, true);
		}
		
	}
	
	public void SendMe(Vector3 vVect)
	{
		// The collider is switched on here, so the bullet touches things only after SendMe.
		collider.enabled = true;
		rigidbody.velocity = vVect;
		OrientationCorrection(vVect);
	}

	void OrientationCorrection(Vector3 vel)
	{
		float angle = Mathf.Atan2(vel.x, vel.y) * 180 / Mathf.PI;
		transform.eulerAngles = new Vector3(0, 180, angle);
	}
	
	/// <summary>
	/// Trigger contacts follow the same order as collisions: player first, then minion, then a
	/// player projectile kills the bullet.
	/// </summary>
	void OnTriggerEnter( Collider collider )
    {
		PlayerDefender player = collider.gameObject.GetComponent<PlayerDefender>();
		
		
		if(player != null)
		{
			player.MyPlayer.TakeDamage(nBaseDamage, false);
		}
		else
		{
			MinionDefender minion = collider.gameObject.GetComponent<MinionDefender>();
			
			if(minion != null)
			{
				minion.MyMinion.TakeDamage(nBaseDamage);
			}
			else if(collider.GetComponent<PlayerProjectile>())
			{
                Die();
			}
		}
    }
	
    public override void Die()
    {
        Cell tempCell = Cell.GenerateNewCell();
        tempCell.transform.position = transform.position;
        // The cell count comes from the current boss, which this cast requires to be a StomachMan.
        tempCell.nCellsToAward = ((StomachMan) GameManager.FindMe().GetCurrentBoss()).GetNumCells();
        tempCell.Attract();
        StomachMan.StomachGuyDied();
        GetComponent<Enemy>().SpawnItem();
        base.Die();
    }
	
	void OnCollisionEnter( Collision collider )
    {
		PlayerDefender player = collider.gameObject.GetComponent<PlayerDefender>();
		
		
		if(player != null)
		{
			player.MyPlayer.TakeDamage(nBaseDamage, false);
		}
		else
		{
			MinionDefender minion = collider.gameObject.GetComponent<MinionDefender>();
			
			if(minion != null)
			{
				minion.MyMinion.TakeDamage(nBaseDamage);
			}
			else if(collider.collider.GetComponent<PlayerProjectile>())
			{
				Die();
			}
		}
		
		// Counts every collision, including hits on players and minions. On every second one the
		// bullet keeps its speed but aims straight at the player; a speed of 8 stays 8 along the
		// new direction.
		bounceCount++;
		
		if(bounceCount == 2)
		{
			bounceCount = 0;
			float magnitude = rigidbody.velocity.magnitude;
			rigidbody.velocity = (GameManager.FindMe().MyPlayer.transform.position - transform.position).normalized * magnitude;
		}
    }
	
	void OnCollisionExit( Collision collider )
    {
		// Re-aims the model after a bounce has changed the velocity.
		OrientationCorrection(rigidbody.velocity);
    }
}
