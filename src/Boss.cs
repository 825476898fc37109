using UnityEngine;

/// <summary>
/// Base of the bosses. The arena's BossManager starts, pauses and resets it; Death ends the fight.
/// </summary>
public class Boss : Enemy
{
	public BossManager myManager;
	public bool bIsPaused;
	public bool bIsDead;

	/// <summary>
	/// The manager sits in the same arena, found from the arena root as GameManager finds it.
	/// </summary>
	protected void Awake()
	{
		if (myManager == null)
			myManager = transform.root.GetComponentInChildren<BossManager>();
	}

	/// <summary>
	/// Health, damage and drops scale with the player, as GameManager works them out.
	/// </summary>
	public virtual void StartBoss()
	{
		fHealth = GameManager.GetBossHealth();
		nDamage = GameManager.GetBossDamage();
		NumberOfCellsToDrop = GameManager.GetBossCells();
	}

	public virtual void ResetBoss()
	{
		StopAllCoroutines();
		bIsPaused = false;
	}

	public virtual void Pause()
	{
		bIsPaused = true;
	}

	public virtual void UnPause()
	{
		bIsPaused = false;
	}

	/// <summary>
	/// Runs once: the boss meter closes, the arena's fight is no longer the running one and
	/// DeathEvent plays out the boss's own end.
	/// </summary>
	public void Death()
	{
		if (bIsDead)
			return;

		bIsDead = true;
		GuiListener.Instance.CloseBossMeter();
		if (BossManager.instance == myManager)
			BossManager.instance = null;
		DeathEvent();
	}

	/// <summary>
	/// Drops the cells and item and opens the exit.
	/// </summary>
	public virtual void DeathEvent()
	{
		SpawnStuff(true);
		myManager.OpenExit();
	}
}
