/*
 * Pickup that turns on the player's full shield for the hit count in its defaults when used, and
 * turns it off with zero hits when its use finishes.
 */
using UnityEngine;

public class Shield : Pickup {

    void Awake()
    {
        Defaults = GetPickupDefaults();
    }
    public override void UseMe()
    {
        MyManager.MyPlayer.MyShieldManager.ActivateFullShield(true, ((ShieldPickupDefaults)Defaults).MaximumHitsForShieldToTake);
    }
    public override void FinishUseMe()
    {
        MyManager.MyPlayer.MyShieldManager.ActivateFullShield(false, 0);
        base.FinishUseMe();
    }
    public static ShieldPickupDefaults GetPickupDefaults()
    {
        return (ShieldPickupDefaults)GlobalManager.GetDefaults().pickups.shieldPickupDefaults.Clone();
    }

}
