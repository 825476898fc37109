/*
 * A minion that, once the player brings its health to zero, stops its animation and flies at the
 * kidney boss. On contact it costs the boss one health and destroys itself.
 */
using UnityEngine;

public class SuicideMinion : Enemy
{
    public Transform theKidneyBossTrans;
    bool bAttackBoss;

    void Start()
    {
        // Five damage in total turns the minion.
        fHealth = 5;
    }

    void Update()
    {
        if (bAttackBoss)
            AttackBoss();
    }
    
    public override void TakeDamage(int damage)
    {
        Debug.Log("attacked by player");
        StartCoroutine(FlashDamage());
        fHealth -= damage;

        if (fHealth <= 0)
        {
            bAttackBoss = true;
            gameObject.animation.Stop();
        }
    }

    void AttackBoss()
    {
        // Velocity is reset toward the boss each frame at speed 15, so the minion follows a moving
        // boss.
        rigidbody.velocity = Vector3.Normalize(theKidneyBossTrans.transform.position - transform.position) * 15;
    }

    void OnCollisionEnter(Collision collision)
    {
        Kidney tempKidney = collision.transform.GetComponent<Kidney>();
        // Before the minion is turned, touching the boss does nothing.
        if (tempKidney && bAttackBoss)
        {
            tempKidney.TakeDamage(1);
            Destroy(gameObject);
        }
    }
}
