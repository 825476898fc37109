/*
 * Speedster minion: SetDefaults loads the Speedster defaults and a clone of its attack.
 */
using UnityEngine;

public class SpeedsterMinion : Minion {

    protected override void SetDefaults()
    {

        Info = GlobalManager.GetDefaults().minions.GetDefaultsByMinionType(MinionContainer.MinionVariety.Speedster);
        MyAttack = (MinionAttack)Info.MyAttack.Clone();
        MyAttack.Init(this);
    }
}
