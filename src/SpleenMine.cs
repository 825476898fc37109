/*
 * A timed mine that faces its direction of travel and hurts a player or minion it touches. After
 * timeTillDetonate seconds it leaves a cloud prefab behind and removes itself.
 */
using UnityEngine;
using System.Collections;

public class SpleenMine : MonoBehaviour
{
	public int timeTillDetonate;
	public GameObject theCloud;

	private int collisionDamage;

	void Start () 
	{
		StartCoroutine(ExplodeMe());
		
		// Atan2(x, y) measures from the +Y axis toward +X, in degrees, so a velocity of (1, 0)
		// gives 90 and (0, 1) gives 0.
		float angle = Mathf.Atan2(rigidbody.velocity.x, rigidbody.velocity.y) * (180 / Mathf.PI);
		transform.eulerAngles = new Vector3(0, 180, angle);
		collisionDamage = GameManager.GetBossDamage();
	}
	
	private IEnumerator ExplodeMe()
	{
		yield return new WaitForSeconds(timeTillDetonate);
		Detonate();
	}
	
	private void Detonate()
	{
		Instantiate(theCloud, transform.position, transform.rotation);
		Destroy(this.gameObject, 0.1f);
	}
	
	private void OnTriggerEnter(Collider collider)
	{
		// The player is checked first and each match returns, so one contact deals damage once.
		// Trigger and solid contacts follow the same rules.
		PlayerDefender player = collider.gameObject.GetComponent<PlayerDefender>();
		if(player != null)
		{
			player.MyPlayer.TakeDamage(collisionDamage, false);
			return;
		}

		MinionDefender minion = collider.gameObject.GetComponent<MinionDefender>();
		if(minion != null)
		{
			minion.MyMinion.TakeDamage(collisionDamage);
			return;
		}
	}

	private void OnCollisionEnter(Collision collider)
	{
		PlayerDefender player = collider.gameObject.GetComponent<PlayerDefender>();
		if(player != null)
		{
			player.MyPlayer.TakeDamage(collisionDamage, false);
			return;
		}
		
		MinionDefender minion = collider.gameObject.GetComponent<MinionDefender>();
		if(minion != null)
		{
			minion.MyMinion.TakeDamage(collisionDamage);
			return;
		}
	}
}
