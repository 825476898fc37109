/*
 * Absorbs exactly one hit while active, regardless of health, then turns itself off through the
 * manager.
 */
using UnityEngine;

public class KamikazeShield : AvoidDamageShield
{
	public override int GetAffectedDamage(int damage)
	{
		if(bActive)
		{
			Sound.PlayRandomCategorySound(Sound.eSoundID.eShieldHit1);
			bActive = false;
			theManager.ToggleShield(eMyType, 0f, false);
			return 0;
		}
		return damage;
	}
}
