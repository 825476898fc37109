/*
 * Trigger that starts an enemy's repeating attack when a player defender enters, and stops it when
 * the attack target's object leaves.
 */
using UnityEngine;

public class PlayerDetecter : MonoBehaviour {
	
	public EnemyMob MyEnemy;
	
	void OnTriggerEnter(Collider collider)
	{
		PlayerDefender player = collider.gameObject.GetComponent<PlayerDefender>();
		if(player != null)
		{
			if(!MyEnemy.MyAttack.bIsAttacking)
			{
				MyEnemy.StartAttacking(player.MyPlayer.gameObject);
			}
			return;
		}
	}
	
	void OnTriggerExit(Collider collider)
	{
		if(collider.gameObject == MyEnemy.MyAttack.AttackTarget)
		{
			MyEnemy.StopAttacking();
			MyEnemy.MyAttack.AttackTarget = null;
		}
	}
}
