/*
 * Timed pickup that adds bonus passive attack damage, scales passive defense and scales the cells
 * the player receives, with a skull effect and a looping sound. FinishUseMe restores attack and
 * defense from the values saved in UseMe, but undoes the cell multiplier by dividing.
 */
using UnityEngine;

public class ViralAssimilation : Pickup {

    GameObject vfx_go;
    float nOriginalPassiveDefenseMultiplier;
    int nOriginalBonusPassiveAttack;
    void Awake()
    {
        Defaults = GetPickupDefaults();
    }
    public override void UseMe()
    {
        ViralAssimilationPickupDefaults ViralPickupDefaults = (ViralAssimilationPickupDefaults)Defaults;
        // These are overwritten on each UseMe, so FinishUseMe restores whatever the values were at
        // the latest UseMe.
        nOriginalPassiveDefenseMultiplier = MyManager.MyPlayer.Info.BasePassiveDefenseMultiplier;
        nOriginalBonusPassiveAttack = MyManager.MyPlayer.Info.BonusBasePassiveAttackDamage;
        MyManager.MyPlayer.Info.BonusBasePassiveAttackDamage += ViralPickupDefaults.BonusPlayerPassiveAttack;
        MyManager.MyPlayer.Info.BasePassiveDefenseMultiplier *= ViralPickupDefaults.PlayerPassiveDefenseMultiplier;
        // Not saved like the two values above; FinishUseMe divides by CellMultiplier instead.
        MyManager.MyPlayer.fCellsToReceiveMultiplier *= ViralPickupDefaults.CellMultiplier;
        vfx_go = (GameObject)Instantiate(Resources.Load("Prefabs/FX/Assimilation Skulls"));
        vfx_go.transform.position = MyManager.MyPlayer.transform.position;
        // Parenting keeps the skulls on the player as it moves.
        vfx_go.transform.parent = MyManager.MyPlayer.transform;
        // The loop plays on ePlayerMovement2, the channel FinishUseMe uses again.
        Sound.PlaySound(Sound.eSoundID.eViralAssLoop, 0.2f, true, 0, Sound.eChannels.ePlayerMovement2);
    }
    public override void FinishUseMe()
    {
        Destroy(vfx_go);
        ViralAssimilationPickupDefaults ViralPickupDefaults = (ViralAssimilationPickupDefaults)Defaults;
        MyManager.MyPlayer.Info.BonusBasePassiveAttackDamage = nOriginalBonusPassiveAttack;
        MyManager.MyPlayer.Info.BasePassiveDefenseMultiplier = nOriginalPassiveDefenseMultiplier;
        // Dividing keeps other changes made in the meantime: 1 × 2 = 2, another × 1.5 gives 3, and
        // ÷ 2 leaves 1.5.
        MyManager.MyPlayer.fCellsToReceiveMultiplier /= ViralPickupDefaults.CellMultiplier;
        Sound.PlaySound(Sound.eSoundID.ePlayerMove2, 0.3f, true, 0, Sound.eChannels.ePlayerMovement2);
        base.FinishUseMe();
    }
    public static ViralAssimilationPickupDefaults GetPickupDefaults()
    {
        return (ViralAssimilationPickupDefaults)GlobalManager.GetDefaults().pickups.viralAssimilationPickupDefaults.Clone();
    }
}
