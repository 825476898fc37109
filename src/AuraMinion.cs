/*
 * Aura minion: Init turns on the player's kamikaze shield, and Die turns it off again.
 */
using UnityEngine;

public class AuraMinion : Minion {

    public override void Init(Player player, bool survivesRoomExit)
    {
        base.Init(player, survivesRoomExit);
        MyPlayer.MyShieldManager.ActivateKamikazeShield(true);
    }
	protected override void SetDefaults()
    {
        Info = GlobalManager.GetDefaults().minions.GetDefaultsByMinionType(MinionContainer.MinionVariety.Aura);
        MyAttack = (MinionAttack)Info.MyAttack.Clone();
        MyAttack.Init(this);
    }

    public override void Die()
    {
        // IsAlive is true only until base.Die runs, so the shield is switched off on the first Die
        // call only.
        if (IsAlive)
        {
            MyPlayer.MyShieldManager.ActivateKamikazeShield(false);
        }
        base.Die();
    }
}
