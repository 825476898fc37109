/*
 * Food takes damage only while its Intestine reports the vulnerable window. When its health drops
 * below zero, it kills the boss, reactivates the current room and destroys the intestine.
 */
using UnityEngine;

public class Food : Enemy
{
    public Intestine intestine;

    void Start()
    {

    }

    void Update()
    {

    }

    public override void TakeDamage(int damage)
    {
        if ( intestine.GetIsVulnerable())
        {
            Debug.Log("took damaage health is " + fHealth);
            fHealth -= damage;
            // Health of exactly zero does not trigger death; it must go negative.
            if (fHealth < 0)
            {
                DeathEvent();
            }
        }
    }

    void DeathEvent( )
    { 
        intestine.theBoss.GetComponent<Boss>().Death();
        intestine.enabled = false;
        GameManager.FindMe().GetCurrentRoom().RoomContainer.transform.parent.gameObject.SetActiveRecursively(true);
        Destroy(intestine.gameObject);
    }

}
