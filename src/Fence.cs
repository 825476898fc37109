/*
 * A pickup that, when used, turns on the player's passive shield, capped at the configured maximum
 * number of hits it can take. It has no FinishUseMe override.
 */
using UnityEngine;

public class Fence : Pickup
{
	#region Constructors
	public Fence() : base()
	{
		
	}
	#endregion
	#region Awake
	void Awake()
	{
		Defaults = GetPickupDefaults();
	}
	#endregion
	#region UseMe
	public override void UseMe ()
	{
		MyManager.MyPlayer.MyShieldManager.ActivatePassiveShield(true, ((FencePickupDefaults)Defaults).MaximumHitsForShieldToTake);
	}
	#endregion
	#region GetPickupDefaults
	public static FencePickupDefaults GetPickupDefaults()
	{
		return (FencePickupDefaults)GlobalManager.GetDefaults().pickups.fencePickupDefaults.Clone();
	}
	#endregion
}
