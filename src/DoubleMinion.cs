/*
 * Double minion: SetDefaults loads the Double defaults and a clone of its attack.
 */
using UnityEngine;

public class DoubleMinion : Minion {

	protected override void SetDefaults()
    {
        Info = GlobalManager.GetDefaults().minions.GetDefaultsByMinionType(MinionContainer.MinionVariety.Double);
        MyAttack = (MinionAttack)Info.MyAttack.Clone();
        MyAttack.Init(this);
    }

}
