/*
 * A consumable that, when used, attaches an arrows effect to the player, resets the player's
 * evolution progression path through PlayerEvolver, plays a sound and records its mission counter.
 * It has no FinishUseMe override, and Init loads a cloned copy of the global consumable defaults.
 */
using UnityEngine;

public class Devolution : Consumable
{
	#region UseMe, Init
	public override void UseMe ()
	{
		base.UseMe ();
		
		// VFX
		GameObject prefab = (GameObject)Instantiate(Resources.Load("Prefabs/FX/Devolve Arrows"));
		prefab.transform.position = MyManager.MyPlayer.transform.position;
		// Parenting the effect makes it follow the player.
		prefab.transform.parent = MyManager.MyPlayer.transform;
		
		PlayerEvolver.Instance(MyManager.MyPlayer).ResetProgressionPath();
		
		// Play Sound
		Sound.PlaySound(Sound.eSoundID.eDevolution, 0.5f, false, Sound.eChannels.eFX);
		
		// Update stat for mission for minion collecting 5 items
		MissionManager.Instance.CheckForConsumbleSpecificItemCount(MissionsItemMinion.eMissions.Indecisive);		
		
	}
	
	public override void Init()
	{
		base.Init ();
		
		Defaults = GetConsumableDefaults();
	}
	#endregion

	#region GetConsumableDefaults
	public static ConsumableDefaults GetConsumableDefaults()
	{
		return (ConsumableDefaults)GlobalManager.GetDefaults().consumables.devolutionConsumableDefaults.Clone();
	}
	#endregion
}
