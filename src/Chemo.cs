using UnityEngine;

public class Chemo : Consumable
{
	#region UseMe
	public override void UseMe ()
	{
		base.UseMe ();
		
		// Update stat for mission for minion collecting 5 items
		MissionManager.Instance.CheckForConsumbleSpecificItemCount(MissionsItemMinion.eMissions.Chemotherapy);		
		
		Sound.PlaySound(Sound.eSoundID.eMinionChemo, 0.6f, false, Sound.eChannels.eFX);

		// Get Count for Number of Enemies all'ready in room...then see how many we killed
		MissionManager.Instance.ChemoEnemyKilledCheck(MyManager.GetEnemyCountInRoom());
		
		MyManager.DestroyAllEnemies(true,false);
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
		return (ConsumableDefaults)GlobalManager.GetDefaults().consumables.chemoConsumableDefaults.Clone();
	}
	#endregion
}
