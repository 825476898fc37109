/*
 * The heart boss's damageable head. It starts with a ninth of boss health, loses health only while
 * vulnerable and above zero, and at zero drops items and calls Heart.theInstance.HeadHit.
 * MiraculousRecovery restores it.
 */
using UnityEngine;

public class HeartHead : Enemy
{
    private float fInitHealth;
    public bool bIsVulerable = true;

    public void MiraculousRecovery()
    {
        fHealth = fInitHealth;
        bIsVulerable = true;
    }

    void Start()
    {
        fHealth = GameManager.GetBossHealth() / 9.0f;
        fInitHealth = fHealth;
        
        NumberOfCellsToDrop = GameManager.GetBossCells() / 19;
    }


    public override void TakeDamage(int damage)
    {
        if (bIsVulerable && fHealth > 0f)
        {
            
            fHealth -= damage;
            if (fHealth <= 0f)
            {
                Die();
            }
        }
    }
    public override void Die()
    {
        bIsVulerable = false;
        SpawnStuff();
        Heart.theInstance.HeadHit(this);
    }
}
