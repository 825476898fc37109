/*
 * Pickup that, when used, creates a random minion, special or Plain by the configured chance,
 * initialises it to survive room exits, starts it moving and shows it.
 */
using UnityEngine;

public class StemCell : Pickup {

    public Minion MyMinion;

    void Awake()
    {
        Defaults = GetPickupDefaults();
    }
    public override void UseMe()
    {            
        MyMinion = Minion.GenerateRandomMinion();
        MyMinion.Init(MyManager.MyPlayer, true);
        MyMinion.BeginMoving();
        MyMinion.Show(true);
    }
    public static StemCellPickupDefaults GetPickupDefaults()
    {
        return (StemCellPickupDefaults)GlobalManager.GetDefaults().pickups.stemCellPickupDefaults.Clone();
    }
}
