/*
 * Player special that doubles damage with each consecutive hit, so 10 damage on hit 3 becomes
 * 10*2^2 = 40.
 */
using UnityEngine;

public class AdditiveDamageSpecial : PlayerSpecial
{
	public override int ConsecutiveAttack(int damage, int hitNumber)
	{
		return (int)(damage*Mathf.Pow(2f, hitNumber-1f));
	}

	public override void InitMesh()
	{
		InitMesh(MyPlayer.StingerSpecialPrefab);
	}
	
	public override void Die(){}
}
