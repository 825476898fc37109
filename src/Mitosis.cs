/*
 * A consumable that, when used, records its mission counter and creates a random minion. It then
 * initialises the minion for the player, starts it moving and shows it. MyMinion keeps the most
 * recently created minion.
 */
using UnityEngine;

public class Mitosis : Consumable
{
	public Minion	MyMinion;

	#region Init
	public override void Init()
	{
		base.Init ();
		
		Defaults = GetConsumableDefaults();
	}
	#endregion
	
	#region UseMe
	public override void UseMe ()
	{
		base.UseMe ();
		
		// Update stat for mission for minion collecting 5 items
		MissionManager.Instance.CheckForConsumbleSpecificItemCount(MissionsItemMinion.eMissions.SplittingHairs);
		
		// generate minion to create
		MyMinion = Minion.GenerateRandomMinion(true);
		
		MyMinion.Init(MyManager.MyPlayer, true);
		
		MyMinion.BeginMoving();
		MyMinion.Show(true);
	}

	#endregion

	#region GetConsumableDefaults
	public static ConsumableDefaults GetConsumableDefaults()
	{
		return (ConsumableDefaults)GlobalManager.GetDefaults().consumables.mitosisConsumableDefaults.Clone();
	}
	#endregion
}
