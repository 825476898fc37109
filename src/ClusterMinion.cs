/*
 * Cluster minion: SetDefaults loads the Cluster defaults and a clone of its attack.
 */
using UnityEngine;

public class ClusterMinion : Minion {

	protected override void SetDefaults()
    {
        Info = GlobalManager.GetDefaults().minions.GetDefaultsByMinionType(MinionContainer.MinionVariety.Cluster);
        MyAttack = (MinionAttack)Info.MyAttack.Clone();
        MyAttack.Init(this);
    }

}
