/*
 * A consumable that, when used, records its mission counter, evolves the player straight to the
 * next tier, plays a level-up sound and spawns a text effect at the player's position. Init first
 * lets the base mark it alive, then loads a cloned copy of the global consumable defaults.
 */
using UnityEngine;

public class AutoEvo : Consumable
{
	#region UseMe, Init
	public override void UseMe ()
	{
		base.UseMe ();
		
		// Update stat for mission for minion collecting 5 items
		MissionManager.Instance.CheckForConsumbleSpecificItemCount(MissionsItemMinion.eMissions.QuickLearner);
		
		PlayerEvolver.Instance(MyManager.MyPlayer).InstantEvolveToNextTier();
		
		Sound.PlaySound(Sound.eSoundID.eLevelUp, 0.5f, false, Sound.eChannels.eFX);
		
		// VFX
		GameObject prefab = (GameObject)Instantiate(Resources.Load("Prefabs/FX/Evo Point Text"));
		prefab.transform.position = MyManager.MyPlayer.transform.position;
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
		return (ConsumableDefaults)GlobalManager.GetDefaults().consumables.autoEvoConsumableDefaults.Clone();
	}
	#endregion
}
