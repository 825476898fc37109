/*
 * A pickup that, when used, plays a blast sound, spawns a fire effect at the player and asks the
 * game manager to destroy the current enemies. It overrides no FinishUseMe and has nothing to
 * restore.
 */
using UnityEngine;

public class BlastWave : Pickup
{
	#region Constructors
	public BlastWave() : base()
	{
		
	}
	#endregion
	#region Awake
	void Awake()
	{
		// Awake runs before the inherited Start, so Defaults is set before Init and before any
		// use.
		Defaults = GetPickupDefaults();
	}
	#endregion
	#region UseMe
	public override void UseMe ()
	{
		
		Sound.PlaySound(Sound.eSoundID.eBlastWave, 0.55f, false, Sound.eChannels.eFX);
		
		// VFX
		GameObject prefab = (GameObject)Instantiate(Resources.Load("Prefabs/FX/Blast Wave Fire"));
		prefab.transform.position = MyManager.MyPlayer.transform.position;
		
		// Destroy all minion which are all enemies
		MyManager.DestroyAllEnemies(false, true);
	}
	#endregion
	#region GetPickupDefaults
	public static BlastWavePickupDefaults GetPickupDefaults()
	{
		return (BlastWavePickupDefaults)GlobalManager.GetDefaults().pickups.blastWavePickupDefaults.Clone();
	}
	#endregion
}
