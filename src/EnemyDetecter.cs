/*
 * Trigger-based targeting for a minion. Objects with EnemyDefender or EnemyProjectile that enter
 * are added to MyEnemies, and the first one seen while idle becomes AttackTarget. StartAttacking
 * fires at once and then repeats every Info.AttackDelay seconds through the RegenerateAttack
 * coroutine. When the target leaves or is destroyed, the coroutine stops and the first remaining
 * entry in MyEnemies, if any, becomes the new target.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemyDetecter : MonoBehaviour {

    public Minion MyMinion;
    public List<GameObject> MyEnemies;
    public GameObject AttackTarget;
    /// <summary>
    /// True while RegenerateAttack runs, so further arrivals are only queued and no second
    /// coroutine starts.
    /// </summary>
    private bool bIsAttacking;

    void OnTriggerEnter(Collider collider)
    {
        EnemyDefender enemyDefender = collider.GetComponent<EnemyDefender>();
        if(enemyDefender != null)
        {
            GameObject enemyGameObject = enemyDefender.gameObject;
            MyEnemies.Add(enemyGameObject);
            if(!bIsAttacking)
            {
                AttackTarget = enemyGameObject;
                StartAttacking();
            }
        }
        else if (collider.GetComponent<EnemyProjectile>())
        {
            GameObject enemyGameObject = collider.gameObject;
            MyEnemies.Add(enemyGameObject);
            if (!bIsAttacking)
            {
                AttackTarget = enemyGameObject;
                StartAttacking();
            }

        }
    }
    void OnTriggerExit(Collider collider)
    {
        EnemyDefender enemyDefender = collider.GetComponent<EnemyDefender>();
        if (enemyDefender != null)
        {
            MyEnemies.Remove(enemyDefender.gameObject);
            if(collider.gameObject == AttackTarget)
            {
                AttackTarget = null;
                StopAttackingCurrentTarget();
            }
        }
        else if (collider.GetComponent<EnemyProjectile>())
        {
            MyEnemies.Remove(collider.gameObject);
            if (collider.gameObject == AttackTarget)
            {
                AttackTarget = null;
                StopAttackingCurrentTarget();
            }

        }
    }
    void StartAttacking()
    {
        bIsAttacking = true;      
        // Started by name so that StopCoroutine("RegenerateAttack") can find and stop it.
        StartCoroutine("RegenerateAttack");
        Attack();
    }
    void Attack()
    {
        if (MyMinion != null)
        {
            if (AttackTarget != null)
            {
                // Aims half a second ahead: a target at (0,0) moving at (4,0) per second is aimed
                // at (2,0).
                Vector3 vTargetPrediction = AttackTarget.transform.position + (AttackTarget.rigidbody.velocity / 2);
                MyMinion.Attack(vTargetPrediction - MyMinion.transform.position);
            }
            else
            {
                // A null target here means the object was destroyed without a trigger exit, so
                // dead entries are purged and a new target is chosen.
                MyEnemies.RemoveAll(x => x == null);
                StopAttackingCurrentTarget();
            }
        }
    }
    void StopAttackingCurrentTarget()
    {
        StopCoroutine("RegenerateAttack");
        bIsAttacking = false;
        MyEnemies.RemoveAll(x => x == null);
        // Takes the oldest remaining entry as the next target and restarts the attack loop.
        if (MyEnemies.Count > 0)
        {
            AttackTarget = MyEnemies[0].gameObject;
            StartAttacking();
        }
    }

    IEnumerator RegenerateAttack()
    {
        while (true)
        {
            yield return new WaitForSeconds(MyMinion.Info.AttackDelay);
            Attack();
        }
    }
    void OnDestroy()
    {
        StopAllCoroutines();
    }
}
