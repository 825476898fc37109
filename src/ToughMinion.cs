/*
 * Tough minion that multiplies the player's active and passive minion defense multipliers by its
 * own factors on Init and divides them back on its first Die call. Several Tough minions therefore
 * stack by multiplying.
 */
using UnityEngine;

public class ToughMinion : Minion {
	public override void Init(Player player, bool survivesRoomExit)
    {
        base.Init(player, survivesRoomExit);
        MyPlayer.fMinionActiveDefenseMultiplier *= Info.PlayerActiveDefenseMultiplier;
        MyPlayer.fMinionPassiveDefenseMultiplier *= Info.PlayerPassiveDefenseMultiplier;
    }
	protected override void SetDefaults()
    {
        Info = GlobalManager.GetDefaults().minions.GetDefaultsByMinionType(MinionContainer.MinionVariety.Tough);
        MyAttack = (MinionAttack)Info.MyAttack.Clone();
        MyAttack.Init(this);
    }

    public override void Die()
    {
        if (IsAlive)
        {
            // Division undoes the Init multiply: 1 × 0.8 = 0.8, then 0.8 / 0.8 = 1.
            MyPlayer.fMinionActiveDefenseMultiplier /= Info.PlayerActiveDefenseMultiplier;
            MyPlayer.fMinionPassiveDefenseMultiplier /= Info.PlayerPassiveDefenseMultiplier;
        }
        base.Die();
    }

}
