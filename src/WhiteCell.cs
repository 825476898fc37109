/*
 * Pickup that, when used, creates a random special (non-Plain) minion, initialises it for the
 * player so it survives room exits, then starts it moving and shows it.
 */
using UnityEngine;

public class WhiteCell : Pickup {

    public Minion MyMinion;
    
    void Awake()
    {
        Defaults = GetPickupDefaults();
    }

    public override void UseMe()
    {
        MyMinion = Minion.GenerateRandomMinion(true);
        MyMinion.Init(MyManager.MyPlayer, true);
        MyMinion.BeginMoving();
        MyMinion.Show(true);
    }
    public static WhiteCellPickupDefaults GetPickupDefaults()
    {
        return (WhiteCellPickupDefaults)GlobalManager.GetDefaults().pickups.whiteCellPickupDefaults.Clone();
    }
}
