/*
 * Boss body for the stomach fight. It shows popup messages at start and at death; on death it also
 * records two tracking events, spawns drops, has its manager open the exit and plays the victory
 * sound.
 */
using UnityEngine;

public class Stomach : Boss 
{
	public override void DeathEvent()
	{
		GuiListener.Instance.OpenGenericPopUpWindowMessage("Eko Swarm Leader: Retreat!", GuiFormPopUp.eFormBG.Small, null);
		AppControllerFlurryBinding.Flurry_trackEvent("DefeatedBoss:" + GetType().ToString());
		AppControllerFlurryBinding.Flurry_trackEvent("BossesKilledPerSession");
		SpawnStuff(true);
		myManager.OpenExit();
		Sound.PlaySound(Sound.eSoundID.eBossVictory0, 0.7f, false, Sound.eChannels.eFX);
	}

	public override void StartBoss()
	{
		GuiListener.Instance.OpenGenericPopUpWindowMessage("Eko Swarm Leader: This stomach is ours, get out!", GuiFormPopUp.eFormBG.Small, null);
	}

	public override void ResetBoss()
	{
	}
}
