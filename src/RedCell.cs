/*
 * Pickup that, when used, creates a random Plain minion, initialises it for the player so it
 * survives room exits, then starts it moving and shows it.
 */
using UnityEngine;

public class RedCell : Pickup {

    public Minion MyMinion;
    
    void Awake()
    {
        Defaults = GetPickupDefaults();
    }

    public override void UseMe()
    {
        MyMinion = Minion.GenerateRandomMinion(false);
        MyMinion.Init(MyManager.MyPlayer, true);
        MyMinion.BeginMoving();
        MyMinion.Show(true);
    }
    public static RedCellPickupDefaults GetPickupDefaults()
    {
        return (RedCellPickupDefaults)GlobalManager.GetDefaults().pickups.redCellPickupDefaults.Clone();
    }
}
