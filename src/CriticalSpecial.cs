/*
 * Randomly turns a hit into a critical hit that squares its damage.
 */
using UnityEngine;

public class CriticalSpecial : PlayerSpecial
{
	public override void InitMesh()
	{
		InitMesh(MyPlayer.SniperSpecialPrefab);
	}

	public override int CriticalAttack(int damage)
	{
		if(ShouldDoCriticalAttack())
		{
			Debug.Log("Critical Attack!!");
			// Squaring means 6 becomes 36, while 1 stays 1 and 0 stays 0.
			return damage * damage;
		}
		return damage;
	}

	private bool ShouldDoCriticalAttack()
	{
		float hit = UnityEngine.Random.Range(0f, 1f);
		float requirement = MyPlayer.Data.MyPath.BaseSpecialChance + (MyPlayer.Data.MyPath.CriticalAdder * MyPlayer.Data.Attack);
		// Chance is BaseSpecialChance + CriticalAdder*Attack: 0.1 + 0.02*5 = 0.2 gives about 20%,
		// and any requirement of 1 or more always hits.
		return requirement >= hit;
	}
	
	public override void Die(){}
}
