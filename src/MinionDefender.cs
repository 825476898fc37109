/*
 * Links a minion's collider to the minion: damage reports go to TakeDamage, and touching an enemy
 * defender deals the minion's passive damage to that enemy.
 */
using UnityEngine;

public class MinionDefender : Defender {

    public Minion MyMinion;
    public override void CallDamage(int damage)
    {
        MyMinion.TakeDamage(damage);
    }
    void OnTriggerEnter(Collider collider)
    {
        EnemyDefender defender = collider.gameObject.GetComponent<EnemyDefender>();
        if (defender != null && MyMinion != null)
        {
            defender.MyEnemy.TakeDamage(MyMinion.PassiveAttackDamage(), true);
        }
    }
}
