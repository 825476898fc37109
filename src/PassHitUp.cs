/*
 * Forwards player-defender collisions and all damage from this body part to its TentacleScript
 * target.
 */
using UnityEngine;

public class PassHitUp : Enemy
{
	public TentacleScript target;
	
	
	void OnCollisionEnter(Collision other)
	{
		PlayerDefender defender = other.transform.GetComponent<PlayerDefender>();
		if(defender)
		{
			if(target)
			{
				target.OnCollisionEnter(other);
			}
			else
			{
				Debug.LogError("Alert target null");
			}
		}
	}
	
	public override void TakeDamage(int damage, bool passive, PlayerSpecial playerSpecial)
	{
		// The damage goes only to the target, not to this object's own health.
		target.TakeDamage(damage,passive,playerSpecial);
	}
}
