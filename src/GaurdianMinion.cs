/*
 * Gaurdian minion: Init turns on the player's full shield, using this minion's Info.HitsToDeath as
 * the hit count, and the first Die call turns it off with zero hits.
 */
using UnityEngine;

public class GaurdianMinion : Minion {
	public override void Init(Player player, bool survivesRoomExit)
    {
        base.Init(player, survivesRoomExit);
        // Info is only assigned by SetDefaults inside base.Init, so this line must come after that
        // call.
        MyPlayer.MyShieldManager.ActivateFullShield(true, Info.HitsToDeath);
    }
	protected override void SetDefaults()
    {
        Info = GlobalManager.GetDefaults().minions.GetDefaultsByMinionType(MinionContainer.MinionVariety.Gaurdian);
        MyAttack = (MinionAttack)Info.MyAttack.Clone();
        MyAttack.Init(this);
    }

    public override void Die()
    {
        if (IsAlive)
        {
            MyPlayer.MyShieldManager.ActivateFullShield(false, 0);
        }
        base.Die();
    }
}
