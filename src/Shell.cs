/*
 * Pickup that, when used, turns on the player's active shield for the maximum hit count in its
 * defaults.
 */
using UnityEngine;

public class Shell : Pickup {

    void Awake()
    {
        Defaults = GetPickupDefaults();
    }

    public override void UseMe()
    {
        MyManager.MyPlayer.MyShieldManager.ActivateActiveShield(true, ((ShellPickupDefaults)Defaults).MaximumHitsForShieldToTake);
    }

    public static ShellPickupDefaults GetPickupDefaults()
    {
        return (ShellPickupDefaults)GlobalManager.GetDefaults().pickups.shellPickupDefaults.Clone();
    }

}
