/*
 * Timed pickup that multiplies the player's attack cooldown by a value from its defaults and adds
 * a looping sound and a rotating arrow effect on the player. FinishUseMe removes the effect, stops
 * the loop and divides the cooldown back.
 */
using UnityEngine;

public class SpeedMutation : Pickup {

    GameObject vfx_go;
    void Awake()
    {
        Defaults = GetPickupDefaults();
    }
    public override void UseMe()
    {
        Sound.PlaySound(Sound.eSoundID.ePickUp1, 0.9f);
        Sound.PlayGenericSoundLoop(Sound.eSoundID.eSpeedMutationLoop, 0.4f);
        // A multiplier of 0.5 turns a 1-second cooldown into 0.5 seconds; FinishUseMe divides by
        // 0.5 to get 1 again.
        MyManager.MyPlayer.Info.AttackCoolDown *= ((SpeedMutationPickupDefaults)Defaults).PlayerAttackCooldownMultiplier;
        vfx_go = (GameObject)Instantiate(Resources.Load("Prefabs/FX/Speed Arrows"));
        vfx_go.transform.position = MyManager.MyPlayer.transform.position;
        // Parenting keeps the arrows on the player as it moves.
        vfx_go.transform.parent = MyManager.MyPlayer.transform;
        MyManager.MyPlayer.StartRotatingVFX(vfx_go, -90);
    }
    public override void FinishUseMe()
    {
        Destroy(vfx_go);
        Sound.StopGenericSoundLoop(Sound.eSoundID.eSpeedMutationLoop);            
        MyManager.MyPlayer.Info.AttackCoolDown /= ((SpeedMutationPickupDefaults)Defaults).PlayerAttackCooldownMultiplier;
        base.FinishUseMe();
    }

    public static SpeedMutationPickupDefaults GetPickupDefaults()
    {
        return (SpeedMutationPickupDefaults)GlobalManager.GetDefaults().pickups.speedMutationPickupDefaults.Clone();
    }
}
