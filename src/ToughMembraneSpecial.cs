/*
 * Swaps in the rocker prefab mesh; all other hooks keep the PlayerSpecial defaults.
 */
using UnityEngine;

public class ToughMembraneSpecial : PlayerSpecial
{
    public override void InitMesh()
    {
		InitMesh(MyPlayer.RockerSpecialPrefab);
    }
}
