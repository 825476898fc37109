/*
 * Player hit-box that forwards incoming damage to its Player, hurts enemy defenders it collides
 * with by the player's passive attack damage, and notifies a level collider once each time the
 * player moves into a different one.
 */
using UnityEngine;

public class PlayerDefender : Defender 
{
    public Player MyPlayer;

	public override void CallDamage(int damage)
    {
        MyPlayer.TakeDamage(damage, false);
    }

    void OnCollisionEnter(Collision theCollision)
    {
        EnemyDefender mEnemyDefender = theCollision.transform.GetComponent<EnemyDefender>();
        if (mEnemyDefender != null)
        {
            mEnemyDefender.MyEnemy.TakeDamage(MyPlayer.PassiveAttackDamage(), true);
        }
    }

    /// <summary>
    /// Last level collider reported; staying inside the same one is ignored, so ReportLevelChange
    /// fires once per entry.
    /// </summary>
    private Collider currentRoomCollider;
    void OnTriggerStay(Collider collider)
    {
        LevelCollider myLevelCollider = collider.GetComponent<LevelCollider>();
        if (myLevelCollider != null && currentRoomCollider != collider)
        {
            currentRoomCollider = collider;
            myLevelCollider.ReportLevelChange();
        }
        else
        {
            return;
        }
    }
}
