/*
 * HighOctane minion: SetDefaults loads the HighOctane defaults and a clone of its attack.
 */
using UnityEngine;

public class HighOctaneMinion : Minion {

	protected override void SetDefaults()
    {
        Info = GlobalManager.GetDefaults().minions.GetDefaultsByMinionType(MinionContainer.MinionVariety.HighOctane);
        MyAttack = (MinionAttack)Info.MyAttack.Clone();
        MyAttack.Init(this);
    }

}
