/*
 * Absorbs a whole hit for each remaining health point. When health reaches zero it turns itself
 * off through its manager; with no health left, damage passes through unchanged.
 */
using UnityEngine;

public class AvoidDamageShield : ShieldBase
{
	public ShieldType eMyType;

	public override int GetAffectedDamage(int damage)
	{
		if (nHealth > 0)
		{
			Sound.PlayRandomCategorySound(Sound.eSoundID.eShieldHit1);
			nHealth--;
			if (nHealth <= 0)
			{
				bActive = false;
				theManager.ToggleShield(eMyType, 0f,false);
			}
			return 0;
		}
		return damage;
	}
}
