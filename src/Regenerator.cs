/*
 * A timed consumable that, while active, turns part of the damage the player has taken back into
 * cells and reports that the player survives damage. UseMe attaches a crosses effect, sets
 * bIsRegenerating and starts the Regenerate coroutine. FinishUseMe clears the flag, destroys the
 * effect, swaps the sounds and stops the coroutine before the base removes the item.
 */
using System.Collections;
using UnityEngine;

public class Regenerator : Consumable
{
	// vfx
	private GameObject vfx_go;
	private bool bIsRegenerating;
	
	#region UseMe, FinishUseMe
	public override void UseMe ()
	{
		base.UseMe ();

		// Update stat for mission for minion collecting 5 items
		MissionManager.Instance.CheckForConsumbleSpecificItemCount(MissionsItemMinion.eMissions.Immortal);		

		// VFX
		vfx_go = (GameObject)Instantiate(Resources.Load("Prefabs/FX/Regenerator Crosses"));
		vfx_go.transform.position = MyManager.MyPlayer.transform.position;
		vfx_go.transform.parent = MyManager.MyPlayer.transform;

		bIsRegenerating = true;
		
		// Play Sound
		Sound.PlaySound(Sound.eSoundID.eConsumableLoopStart, 0.4f, false, Sound.eChannels.eFX);
		Sound.PlayGenericSoundLoop(Sound.eSoundID.eMinionRegenLoop, 0.5f);
		
		StartCoroutine(Regenerate());
	}
	
	public override void FinishUseMe()
	{
		bIsRegenerating = false;
		
		// vfx
		Destroy(vfx_go);
		
		// Play Sound
		Sound.PlaySound(Sound.eSoundID.eConsumableLoopEnd, 0.4f, false, Sound.eChannels.eFX);
		Sound.StopGenericSoundLoop(Sound.eSoundID.eMinionRegenLoop);
		
		// This stops Regenerate at once instead of waiting for its next wake to see the cleared
		// flag.
		StopAllCoroutines();
		base.FinishUseMe ();
	}
	#endregion

	#region Coroutine
	IEnumerator Regenerate()
	{
		while(bIsRegenerating)
		{
			// Rounding up means any positive damage with a positive multiplier returns at least
			// one cell. For example, 7 damage × 0.3 = 2.1 gives 3 cells, which leaves 4 damage.
			int cellsToRecover = (int)Mathf.Ceil(MyManager.MyPlayer.nDamageTaken * ((ConsumableDefaults)Defaults).Multiplier);
			if (cellsToRecover > 0)
			{
				MyManager.MyPlayer.AwardCells(cellsToRecover);
				MyManager.MyPlayer.nDamageTaken -= cellsToRecover;
			}
			
			// The loop re-reads IntervalSeconds on every pass and then checks the flag again after
			// waking.
			yield return new WaitForSeconds(((ConsumableDefaults)Defaults).IntervalSeconds);
		}
	}
	#endregion
	#region PlayerTookDamage
	public override bool PlayerTookDamage (int damage)
	{
		// Returning true keeps the player alive, so damage is survived only while regeneration
		// runs.
		return bIsRegenerating;
	}
	#endregion
	#region Init
	public override void Init()
	{
		base.Init ();
		
		Defaults = GetConsumableDefaults();
	}
	#endregion
	#region GetConsumableDefaults
	public static ConsumableDefaults GetConsumableDefaults()
	{
		return (ConsumableDefaults)GlobalManager.GetDefaults().consumables.regeneratorConsumableDefaults.Clone();
	}
	#endregion
}
