/*
 * Uses the wall prefab for its mesh and keeps every other PlayerSpecial default.
 */
using UnityEngine;

public class ShieldSpecial : PlayerSpecial
{
    bool CanShowShield;

    public override void Init(Player player)
    {
        base.Init(player);
    }

	public override void InitMesh()
	{
		InitMesh(MyPlayer.WallSpecialPrefab);
	}
	
	public override void Die(){}
}
