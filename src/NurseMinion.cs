/*
 * Nurse minion that heals the player from Init until its first Die call. At each interval it turns
 * a share of the player's nDamageTaken back into awarded cells and lowers nDamageTaken by the same
 * amount.
 */
using UnityEngine;
using System.Collections;

public class NurseMinion : Minion {

    private bool bIsRegenerating;

    public override void Init(Player player, bool survivesRoomExit)
    {
        base.Init(player, survivesRoomExit);
        bIsRegenerating = true;
        StartCoroutine(Regenerate());
    }
	protected override void SetDefaults()
    {
        Info = GlobalManager.GetDefaults().minions.GetDefaultsByMinionType(MinionContainer.MinionVariety.Nurse);
        MyAttack = (MinionAttack)Info.MyAttack.Clone();
        MyAttack.Init(this);
    }

    IEnumerator Regenerate()
    {
        while (bIsRegenerating)
        {
            // Rounds up, so any damage heals at least one cell: 7 damage at 0.1 gives 0.7, which
            // becomes 1.
            int cellsToRecover = (int)Mathf.Ceil(MyManager.MyPlayer.nDamageTaken * Info.PercentOfCellsToRecoverPerInterval);
            if (cellsToRecover > 0)
            {
                MyManager.MyPlayer.AwardCells(cellsToRecover);
                // Lowering nDamageTaken keeps later intervals from healing the same damage again.
                MyManager.MyPlayer.nDamageTaken -= cellsToRecover;
            }
            yield return new WaitForSeconds(Info.CellRecoveryInterval);
        }
    }

    public override bool PlayerTookDamage(int damage)
    {
        return bIsRegenerating;
    }

    public override void Die()
    {
        if (IsAlive)
        {
            // Clearing the flag ends the loop and makes PlayerTookDamage return false.
            bIsRegenerating = false;
            StopAllCoroutines();
        }
        base.Die();
    }

}
