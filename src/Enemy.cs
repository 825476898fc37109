/*
 * Provides the base enemy component: damage entry points for subclasses to override, a count of
 * consecutive active hits, a coroutine that flashes the enemy's scale when hit, and the drops left
 * behind on death. SpawnStuff starts a coroutine that drops cells, an item and evo points one
 * frame apart, then calls FinishDie, which subclasses override.
 */
using UnityEngine;
using System.Collections;

public class Enemy : MonoBehaviour
{
	#region Constants
	/// <summary>
	/// Dropped cells are scattered within a square that reaches this far from the enemy in X and Y.
	/// </summary>
	const float fCellSpawnRange = 2.5f;
	const string EVO_POINT_PREFAB_LOCATION = "Prefabs/Items/EvoPoint";
	#endregion

	#region Variables
	public int NumberOfCellsToDrop;
	public float fHealth;
	public int nDamage;
	public int nEvoPointsToDrop;

	protected Vector3? vInitialScale = null;
	public Transform MyCellContainer;

	/// <summary>
	/// These two fields hold the time of the last active hit and the length of the current hit
	/// streak, and only SpecialTakeDamage uses them.
	/// </summary>
	private float fLastActiveHitTime = 0.0f;
	private int nActiveHitCount = 0;
	#endregion
	
	public BasicItemDefaults ItemSpawner;
	
	#region Methods
	/// <summary>
	/// Every TakeDamage overload forwards down to this one, so a subclass that overrides only this
	/// version still receives all damage.
	/// </summary>
	public virtual void TakeDamage(int damage)
	{
		// do nothing
	}
	
	public virtual void TakeDamage(int damage, bool passive)
	{
		TakeDamage(damage);
	}
	
	public virtual void TakeDamage(int damage, bool passive, PlayerSpecial playerSpecial)
	{
		TakeDamage(damage, passive);
	}
	
	/// <summary>
	/// An active hit that lands within the player's ConsecutiveAttackWindowSeconds of the previous
	/// one, or the very first hit, extends the streak. Any later hit restarts it at 1, and the
	/// count then scales the damage. With a 1 s window, hits at 5.0, 5.5 and 7.0 give counts of 1,
	/// 2 and 1. Passive hits never touch the streak or the timestamp.
	/// </summary>
	public virtual int SpecialTakeDamage(int damage, bool passive, PlayerSpecial playerSpecial)
	{
		int modifiedDamage = damage;
		
		if (playerSpecial != null && !passive)
		{
			if (playerSpecial.MyPlayer.Data.MyPath.ConsecutiveAttackWindowSeconds > Time.time - fLastActiveHitTime ||
				fLastActiveHitTime == 0.0f)
			{
				nActiveHitCount++;
			}
			else
			{
				nActiveHitCount = 1;
			}
			
			modifiedDamage = playerSpecial.ConsecutiveAttack(modifiedDamage, nActiveHitCount);
		}
		
		if (!passive)
		{
			fLastActiveHitTime = Time.time;
		}

		return modifiedDamage;
	}

	public System.Collections.IEnumerator FlashDamage()
	{
		// The scale is cached only the first time, so a flash that starts in the middle of another
		// one still restores the true size and not a pulsed one.
		if (vInitialScale == null) vInitialScale = transform.localScale;

		// The scale shrinks to 1/1.2 of its size, then grows to 1.1 times it, each for 0.1 s,
		// before being restored.
		for (int i = 0; i < 2; ++i)
		{
			if (i % 2 == 0)
			{
				transform.localScale = this.vInitialScale.Value / 1.2f; 
			}
			else
			{
				transform.localScale = this.vInitialScale.Value * 1.1f;
			}
			
			yield return new WaitForSeconds(0.1f);
		}
		
		transform.localScale = this.vInitialScale.Value; 
	}

	public void TurnOffRenderers()
	{
		MeshRenderer[] renderers = GetComponentsInChildren<MeshRenderer>();
		if (renderers != null)
		{
			foreach (MeshRenderer render in renderers)
			{
				render.enabled = false;
			}
		}
		
		SkinnedMeshRenderer[] skinnedRenderers = GetComponentsInChildren<SkinnedMeshRenderer>();
		if (skinnedRenderers != null)
		{
			foreach (SkinnedMeshRenderer render in skinnedRenderers)
			{
				render.enabled = false;
			}
		}
	}

	public void SpawnStuff(bool bAttrackNow)
	{
		StartCoroutine(SpawnCell(bAttrackNow));
	}

	public void SpawnStuff()
	{	
		StartCoroutine(SpawnCell(true));
	}
	
	/// <summary>
	/// Each drop step waits a frame, and FinishDie always runs last, even when nothing is
	/// configured to drop.
	/// </summary>
	private System.Collections.IEnumerator SpawnCell(bool bAttractNow)
	{
		if (NumberOfCellsToDrop > 0)
		{
			// When no container is set, the current room's cell container is looked up once and
			// kept for later drops.
			if (MyCellContainer == null)
				MyCellContainer = GameManager.FindMe().GetCurrentRoom().CellsContainer.transform;

			for (int i = 0; i < NumberOfCellsToDrop; ++i)
			{
				Cell newCell = Cell.GenerateNewCell();
				// Each cell lands up to 2.5 units from the enemy in both X and Y and keeps the
				// enemy's Z.
				newCell.transform.position = this.transform.position + new Vector3(Random.Range(-Enemy.fCellSpawnRange, Enemy.fCellSpawnRange),
																					Random.Range(-Enemy.fCellSpawnRange, Enemy.fCellSpawnRange), 0);
				newCell.transform.parent = MyCellContainer.transform;

				if (bAttractNow)
				{
					newCell.Attract();
				}

				yield return GameManager.EoF;
			}
		}
		
		if (ItemSpawner != null)
		{
			SpawnItem();
			yield return GameManager.EoF;
		}

		if (nEvoPointsToDrop > 0)
		{
			SpawnEvoPoint(nEvoPointsToDrop);
			yield return GameManager.EoF;
		}

		FinishDie();
	}
	
	public void SpawnItem()
	{
		if (ItemSpawner != null && ItemSpawner.PrefabResourcesPath != string.Empty)
		{
			BasicItem item = (BasicItem) Instantiate(Resources.Load(ItemSpawner.PrefabResourcesPath, typeof(BasicItem)));
			item.transform.parent = GameManager.FindMe().GetCurrentRoom().ItemsContainer.transform;
			// Items and evo points are placed at the enemy's X and Y, with Z forced to 0.
			item.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, 0);
			item.Show(true);
		}
	}

	public void SpawnEvoPoint(int numToDrop)
	{
		EvoPoint evoPoint = (EvoPoint) Instantiate(Resources.Load(Enemy.EVO_POINT_PREFAB_LOCATION, typeof(EvoPoint)));
		evoPoint.transform.parent = GameManager.FindMe().GetCurrentRoom().ItemsContainer.transform;
		evoPoint.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, 0);

		evoPoint.Init(numToDrop);
	}

	/// <summary>
	/// The Die overloads default both spawn flags to true and end in the three-argument version,
	/// which subclasses override.
	/// </summary>
	public virtual void Die()
	{
		Die(true);
	}
	
	public virtual void Die(bool shouldSpawnEnemies)
	{
		Die(shouldSpawnEnemies, true);
	}
	
	public virtual void Die(bool shouldSpawnEnemies, bool shouldSpawnStuff)
	{
	}
	
	public virtual void FinishDie()
	{
	}
	#endregion
}
