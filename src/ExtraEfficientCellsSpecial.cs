/*
 * Raises the cells multiplier by a tenth per Attack point, so Attack 5 gives 1.5.
 */
using UnityEngine;

public class ExtraEfficientCellsSpecial : PlayerSpecial
{
	public override void InitMesh()
	{
		InitMesh(MyPlayer.SeerSpecialPrefab);
	}

	public override float CellsMultiplier()
	{
		return 1 + (MyPlayer.Data.Attack / 10f);
	}
}
