/*
 * Trigger volume: an enemy entering it dies outright, and a player entering it gets
 * TakeTierOfDamage on its Player. Enemies are checked first, so an object with both components is
 * handled as an enemy.
 */
using UnityEngine;

public class SMDW : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
	
	}

    void OnTriggerEnter( Collider other )
    {
        EnemyDefender mOtherEnemyDefender = other.GetComponent<EnemyDefender>();
        if( mOtherEnemyDefender )
        {
            mOtherEnemyDefender.MyEnemy.Die( false, false );
        }
        else
        {
            PlayerDefender mOtherPlayerDefender = other.GetComponent<PlayerDefender>();
            if( mOtherPlayerDefender )
            {
                mOtherPlayerDefender.MyPlayer.TakeTierOfDamage();
            }
        }
    }
}
