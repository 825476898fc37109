/*
 * A pickup that, while active, scales the player's cell-gain multiplier by its configured factor
 * and plays a looping sound. FinishUseMe divides the same factor back out, so the two calls must
 * come in pairs.
 */
using UnityEngine;

public class Absorber : Pickup
{
	#region Constructors
	public Absorber() : base()
	{
		
	}
	#endregion
	
	#region Awake
	void Awake()
	{
		Defaults = GetPickupDefaults();
	}
	#endregion
	
	#region UseMe, FinishUseMe
	public override void UseMe ()
	{
		MyManager.MyPlayer.fCellsToReceiveMultiplier *= ((AbsorberPickupDefaults)Defaults).CellMultiplier;
		Sound.PlayGenericSoundLoop(Sound.eSoundID.eAbsorberLoop, 0.4f);
	}
	
	public override void FinishUseMe ()
	{
		// This undoes the multiply from UseMe: with a factor of 2, a multiplier of 1 becomes 2 and
		// then returns to 1.
		MyManager.MyPlayer.fCellsToReceiveMultiplier /= ((AbsorberPickupDefaults)Defaults).CellMultiplier;
		Sound.StopGenericSoundLoop(Sound.eSoundID.eAbsorberLoop);
		
		base.FinishUseMe ();
	}
	#endregion
	
	#region GetPickupDefaults
	public static AbsorberPickupDefaults GetPickupDefaults()
	{
		return (AbsorberPickupDefaults)GlobalManager.GetDefaults().pickups.absorberPickupDefaults.Clone();
	}
	#endregion
}
