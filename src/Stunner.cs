/*
 * Pickup that freezes all enemies in the current room when used and unfreezes them when its use
 * finishes, playing a stun sound on use.
 */
using UnityEngine;

public class Stunner : Pickup {

    void Awake()
    {
        // Uses the typed getter; GetPickupDefaults reads the same stunner defaults but returns
        // them as the base PickupDefaults type.
        Defaults = GetStunnerPickupDefaults();
    }

    public override void UseMe()
    {
        Sound.PlaySound(Sound.eSoundID.eStunner, 0.4f);
        MyManager.GetCurrentRoom().FreezeAllEnemies(true, true);
    }

    public override void FinishUseMe()
    {
        // Passes the same second argument as UseMe, with false to undo the freeze.
        MyManager.GetCurrentRoom().FreezeAllEnemies(false, true);
        base.FinishUseMe();
    }

    public static PickupDefaults GetPickupDefaults()
    {
        return (PickupDefaults)GlobalManager.GetDefaults().pickups.stunnerPickupDefaults.Clone();
    }

    public static StunnerPickupDefaults GetStunnerPickupDefaults()
    {
        return (StunnerPickupDefaults)GlobalManager.GetDefaults().pickups.stunnerPickupDefaults.Clone();
    }

}
