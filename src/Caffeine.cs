/*
 * A timed pickup that multiplies the player's base movement speed, starts a looping sound and
 * attaches a rotating trail effect to the player. FinishUseMe destroys the trail, divides the
 * speed by the same factor and stops the loop, then lets the base remove the item.
 */
using UnityEngine;

public class Caffeine : Pickup
{
	// vfx
	private GameObject vfx_go;
	
	#region Constructors
	public Caffeine() : base()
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
		MyManager.MyPlayer.Info.BaseMovementSpeed *= ((CaffeinePickupDefaults)Defaults).PlayerMovementSpeedMultiplier;
		Sound.PlayGenericSoundLoop(Sound.eSoundID.eCaffeineLoop, 0.55f);
		// VFX
		vfx_go = (GameObject)Instantiate(Resources.Load("Prefabs/FX/Caffeine Trail"));
		vfx_go.transform.position = MyManager.MyPlayer.transform.position;
		// Parenting the trail keeps it on the player. vfx_go is stored so that FinishUseMe can
		// destroy it.
		vfx_go.transform.parent = MyManager.MyPlayer.transform;
		MyManager.MyPlayer.StartRotatingVFX(vfx_go, -45);
	}
	
	public override void FinishUseMe()
	{
		// vfx
		Destroy(vfx_go);
		
		// Dividing by the factor used in UseMe restores the speed: 5 × 1.5 = 7.5, and 7.5 / 1.5 =
		// 5.
		MyManager.MyPlayer.Info.BaseMovementSpeed /= ((CaffeinePickupDefaults)Defaults).PlayerMovementSpeedMultiplier;
		Sound.StopGenericSoundLoop(Sound.eSoundID.eCaffeineLoop);
		
		base.FinishUseMe ();
	}
	#endregion
	#region GetPickupDefaults
	public static CaffeinePickupDefaults GetPickupDefaults()
	{
		return (CaffeinePickupDefaults)GlobalManager.GetDefaults().pickups.caffeinePickupDefaults.Clone();
	}
	#endregion
}
