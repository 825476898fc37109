/*
 * Minion projectile that expires after the configured lifespan. On any trigger or collision, it
 * deals its base damage to an enemy defender it touches, then dies whether or not it hit one.
 */
using UnityEngine;

public class MinionProjectile : Projectile {

    public override void SetDestroyTime()
    {
        fTargetDestroyTime = Time.time + GlobalManager.GetDefaults().generalDefaults.MinionProjectileLifespanSeconds;
    }

    void OnTriggerEnter(Collider collider)
    {
        EnemyDefender defender = collider.gameObject.GetComponent<EnemyDefender>();
        if (defender != null)
        {
            defender.MyEnemy.TakeDamage(nBaseDamage, false);
        }
        Die();
    }
    void OnCollisionEnter(Collision collision)
    {
        EnemyDefender defender = collision.gameObject.GetComponent<EnemyDefender>();
        if (defender != null)
        {
            defender.MyEnemy.TakeDamage(nBaseDamage, false);
        }
        Die();
    }
}
