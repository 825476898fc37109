/*
 * When a player's defender collides with this enemy, the enemy's damage is dealt to that player as
 * passive damage and a hit sound plays, but only if the enemy's attack allows passive attacks. The
 * enemy dies too if its attack is set to die on passive contact.
 */
using UnityEngine;

public class EnemyDefender : MonoBehaviour
{
	public EnemyMob MyEnemy;

	#region Callback Methods
	void OnCollisionEnter(Collision collision)
	{
		PlayerDefender player = collision.transform.GetComponent<PlayerDefender>();
		if (player != null)
		{
			if (MyEnemy.MyAttack.bDealsPassiveAttack)
			{
				player.MyPlayer.TakeDamage(MyEnemy.nDamage, true);
				Sound.PlayRandomCategorySound(Sound.eSoundID.ePlayerHit1);
				
				if (MyEnemy.MyAttack.bDiesOnPassiveAttack)
				{
					MyEnemy.Die();
				}
			}
		}
	}
	#endregion
}
