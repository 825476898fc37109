using UnityEngine;

/// <summary>
/// Base shield. SetHealth is the only thing that turns it on. The base version absorbs all damage.
/// </summary>
public class ShieldBase : MonoBehaviour
{
	public bool bActive = false;
	public ShieldManager theManager;//just helps with our extra shields protection!
	protected int nHealth = 0;

	public void SetHealth(int newHealth)
	{
		bActive = true;
		nHealth = newHealth;
	}

	public virtual int GetAffectedDamage(int damage)
	{
		return 0;
	}
}
