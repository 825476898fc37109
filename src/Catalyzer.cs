/*
 * A timed consumable that sets the player to receive two cells for each cell collected, attaches a
 * trail effect to the player and plays start and loop sounds. FinishUseMe sets the rate back,
 * destroys the trail, plays the end sound and stops the loop before the base removes the item.
 */
using UnityEngine;

public class Catalyzer : Consumable
{
	// vfx
	private GameObject vfx_go;	
	
	#region UseMe, FinishUseMe, Init
	public override void UseMe ()
	{
		base.UseMe ();
		
		// vfx
		vfx_go = (GameObject)Instantiate(Resources.Load("Prefabs/FX/Catalyzer Trail"));
		vfx_go.transform.position = MyManager.MyPlayer.transform.position;
		vfx_go.transform.parent = MyManager.MyPlayer.transform;

		// Update stat for mission for minion collecting 5 items
		MissionManager.Instance.CheckForConsumbleSpecificItemCount(MissionsItemMinion.eMissions.Recovery);

		// This sets an absolute rate, not a multiplier, so the rate is 2 whatever it was before.
		MyManager.SetPlayerCellsToReceivePerCell(2);
		
		// Play Sound
		Sound.PlaySound(Sound.eSoundID.eConsumableLoopStart, 0.4f, false, Sound.eChannels.eFX);
		Sound.PlayGenericSoundLoop(Sound.eSoundID.eCatalyzerLoop, 0.5f);
	}
	
	public override void FinishUseMe ()
	{
		// This resets the rate to 1, not to the value held before UseMe.
		MyManager.SetPlayerCellsToReceivePerCell(1);
		
		// vfx
		Destroy(vfx_go);
		
		// Play Sound
		Sound.PlaySound(Sound.eSoundID.eConsumableLoopEnd, 0.4f, false, Sound.eChannels.eFX);
		Sound.StopGenericSoundLoop(Sound.eSoundID.eCatalyzerLoop);
		
		base.FinishUseMe ();
	}
	
	public override void Init ()
	{
		base.Init ();
		
		Defaults = GetConsumableDefaults();
	}
	#endregion

	#region GetConsumableDefaults
	public static ConsumableDefaults GetConsumableDefaults()
	{
		return (ConsumableDefaults)GlobalManager.GetDefaults().consumables.catalyzerConsumableDefaults.Clone();
	}
	#endregion
}
