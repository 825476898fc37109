/*
 * Pickup that, when used, awards the player the number of cells in its defaults and spawns a
 * hormone text effect at the player's position.
 */
using UnityEngine;

public class GrowthHormone : Pickup {

    void Awake()
    {
        // Defaults is set in Awake, so it is ready before UseMe casts it and reads CellsToAward.
        Defaults = GetPickupDefaults();
    }
    public override void UseMe()
    {
        int nCellsToAward = ((GrowthHormonePickupDefaults)Defaults).CellsToAward;
        MyManager.MyPlayer.AwardCells(nCellsToAward);
        GameObject hormoneText = (GameObject)Instantiate(Resources.Load("Prefabs/FX/Hormone Text"));
        hormoneText.transform.position = MyManager.MyPlayer.transform.position;
    }
    public static GrowthHormonePickupDefaults GetPickupDefaults()
    {
        return (GrowthHormonePickupDefaults)GlobalManager.GetDefaults().pickups.growthHormonePickupDefaults.Clone();
    }
}
