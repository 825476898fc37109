using UnityEngine;

/// <summary>
/// Runs a boss arena: the entrance and exit doors, the start of the fight when the player enters and
/// its reset when the player dies. instance is the arena whose fight is running.
/// </summary>
public class BossManager : MonoBehaviour
{
	public static BossManager instance = null;

	public Boss myBoss;
	public MuscleDoor inDoor;
	public MuscleDoor outDoor;
	public bool bIsPaused;

	protected bool bIsFighting;

	protected void OnDestroy()
	{
		if (instance == this)
			instance = null;
	}

	/// <summary>
	/// False while a fight is running or once the boss is dead; otherwise the fight starts and the
	/// boss health meter shows.
	/// </summary>
	public virtual bool StartBoss()
	{
		if (bIsFighting || myBoss.bIsDead)
			return false;

		bIsFighting = true;
		instance = this;
		// A boss that waits inactive in its arena (the Intestine stage) starts with the fight.
		myBoss.gameObject.active = true;
		// Arenas reached without a level room (Stomach, Heart), or whose room a reset destroyed,
		// get the boss room that holds their projectiles, cells and items.
		GameManager manager = GameManager.FindMe();
		if (manager.GetCurrentRoom() == null || manager.GetCurrentRoom().RoomContainer == null)
			manager.CreateBossRoom();
		GuiListener.Instance.DisplayBossHealthMeter();
		return true;
	}

	/// <summary>
	/// The player died: the fight stops and the entrance opens, so it can be started again.
	/// </summary>
	public virtual void ResetBoss()
	{
		bIsFighting = false;
		bIsPaused = false;
		instance = null;
		GuiListener.Instance.CloseBossMeter();
		OpenEntrance();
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
	/// Called by the boss when it dies.
	/// </summary>
	public virtual void OpenExit()
	{
		bIsFighting = false;
		// The boss is beaten: the next hole builds the next stage.
		GameManager.FindMe().boss++;
		if (null != outDoor)
		{
			outDoor.UnLock();
			outDoor.Open();
		}
	}

	public virtual void OpenEntrance()
	{
		if (null != inDoor)
		{
			inDoor.UnLock();
			inDoor.Open();
		}
	}

	/// <summary>
	/// The player entered the arena: a fight that starts locks the entrance behind them.
	/// </summary>
	public void CloseEntrance()
	{
		if (StartBoss() && null != inDoor)
		{
			inDoor.Lock();
			inDoor.Close();
		}
	}

	/// <summary>
	/// Leaves an already beaten arena: the boss is removed without any message, sound or drop and
	/// both doors are left unlocked.
	/// </summary>
	public void SilentKill()
	{
		myBoss.bIsDead = true;
		Destroy(myBoss.gameObject);
		if (null != inDoor)
			inDoor.UnLock();
		if (null != outDoor)
			outDoor.UnLock();
	}
}
