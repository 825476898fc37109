/*
 * Cuts the attack cooldown by a fraction of AttackCoolDown: Attack 8 and Speed 4 give (2+2)/20 =
 * 20% off.
 */
using UnityEngine;

public class FastTendrilSpecial : PlayerSpecial
{
	public override void InitMesh()
	{
		InitMesh(MyPlayer.SneakerSpecialPrefab);
	}

	public override float ReduceCooldownBy()
	{
		return MyPlayer.Info.AttackCoolDown * ((MyPlayer.Data.Attack/4f + MyPlayer.Data.Speed/2f)/20f);
	}
	
	public override void Die(){}
}
