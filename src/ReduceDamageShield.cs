/*
 * Halves each hit while active, losing one health per hit. At zero it turns off through the
 * manager's full-shield toggle, which schedules regeneration; 7 damage becomes (int)3.5 = 3.
 */
using UnityEngine;

public class ReduceDamageShield : ShieldBase
{
	float fDamageReductionPercent = .5f;

	public override int GetAffectedDamage (int damage)
	{
		if (bActive)
		{
			nHealth--;
			if (nHealth <= 0)
			{
				bActive = false;
				theManager.ToggleShield(ShieldType.eFull, 0f, false);
			}
			return(int)(damage * fDamageReductionPercent);
		}
		return damage;
	}
}
