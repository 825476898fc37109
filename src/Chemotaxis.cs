/*
 * A consumable that becomes a beacon. When used, it is thrown up from above the player and shown
 * again, starts a looping sound at its own position, and makes every enemy in the current room
 * target it. FinishUseMe hides it, stops the sound and lets the enemies go back to their earlier
 * targets before the base destroys it.
 */
using UnityEngine;

public class Chemotaxis : Consumable
{
	public override void UseMe ()
	{
		base.UseMe ();
		
		// Update stat for mission for minion collecting 5 items
		MissionManager.Instance.CheckForConsumbleSpecificItemCount(MissionsItemMinion.eMissions.ClassicMisdirection);		
		
		// Show(true) turns the collider back on, so this flag keeps OnTriggerEnter from collecting
		// the beacon a second time.
		bCanPickup = false;
		TossOut();
		Show(true);
		
		// Play Sound
		Sound.PlaySound(Sound.eSoundID.eConsumableLoopStart, 0.4f, false, Sound.eChannels.eFX);
		Sound.PlayGenericSoundLoop(Sound.eSoundID.eMinionChemoBeaconLoop, 1f, true, transform.position);
		
		// make all minions possibly target me
		MyManager.GetCurrentRoom().AllEnemiesTargetObject(this.gameObject);
	}
	
	void TossOut()
	{
		// The beacon starts 2 units above the player and rises at 1 unit per second, slowed by
		// drag.
		transform.position = MyManager.MyPlayer.transform.position + new Vector3(0, 2, 0);
		rigidbody.velocity = new Vector3(0, 1, 0);
		rigidbody.drag = 0.5f;
	}
	
	public override void FinishUseMe()
	{
		Show(false);
		
		// Play Sound
		Sound.PlaySound(Sound.eSoundID.eConsumableLoopEnd, 0.4f, false, Sound.eChannels.eFX);
		Sound.StopGenericSoundLoop(Sound.eSoundID.eMinionChemoBeaconLoop);
		
		// make all minions go back and forth
		MyManager.GetCurrentRoom().AllEnemiesPossiblyTargetFormerObject();
		
		base.FinishUseMe ();
	}
	
	public override void Init()
	{
		base.Init ();
		
		Defaults = GetConsumableDefaults();
	}
	
	#region GetConsumableDefaults
	public static ConsumableDefaults GetConsumableDefaults()
	{
		return (ConsumableDefaults)GlobalManager.GetDefaults().consumables.chemotaxisConsumableDefaults.Clone();
	}
	#endregion
}
