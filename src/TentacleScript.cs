/*
 * One tentacle of the spleen boss. It takes its health, damage and drops from the boss values,
 * plays named animations, hurts the player on contact and reports its death to the boss. Restore
 * returns it to the pose and health captured in Start.
 */
using UnityEngine;
using System.Collections;

public class TentacleScript : Enemy 
{
	public Spleeeeeeeen boss;

	public float fStartHealth = 25f;

	string sAttackAnim, sDeathAnim, sIdleAnim;

	Vector3 theLocalPos;
	Quaternion theLocalRotation;

	void Start()
	{
		// The last three characters of the object's name pick the animation clips, so a name
		// ending in 001 uses AttackTentacle001. A name shorter than three characters throws here.
		string sID = name.Substring(name.Length - 3);
		sAttackAnim = "AttackTentacle" + sID;
		sIdleAnim = "IdleTentacle" + sID;
		sDeathAnim = "DeathTentacle" + sID;

		// Each of the six tentacles gets a twelfth of the boss health and cells; integer division
		// drops the remainder of cells, so 100 boss cells give 8 per tentacle.
		fStartHealth = GameManager.GetBossHealth() / 12f;
		nDamage = GameManager.GetBossDamage();
		fHealth = fStartHealth;
		NumberOfCellsToDrop = GameManager.GetBossCells() / 12;

		theLocalPos = transform.localPosition;

		theLocalRotation = transform.localRotation;
	}

	Spleeeeeeeen Boss
	{
		get
		{
			// Looked up from the current boss manager the first time it is needed, when no boss
			// was assigned.
			if(boss == null)
			{
				boss = (Spleeeeeeeen) BossManager.instance.myBoss;
			}

			return boss;
		}
	}

	public void Restore()
	{
		transform.localPosition = theLocalPos;

		transform.localRotation = theLocalRotation;

		collider.enabled = true;
		rigidbody.isKinematic = false;

		gameObject.active = true;

		rigidbody.velocity = Vector3.zero;

		fHealth = fStartHealth;
	}

	public override void TakeDamage(int damage, bool passive, PlayerSpecial playerSpecial)
	{
		// Once dead, further hits are ignored, so OnDie runs only once per life.
		if(fHealth <= 0f)
		{
			return;
		}

		int damageToTake = SpecialTakeDamage(damage, passive, playerSpecial);
		StartCoroutine(FlashDamage());

		Sound.PlayRandomCategorySound(Sound.eSoundID.ePlayerHit1);
		if((fHealth -= damageToTake) <= 0)
		{
			OnDie();
			return;
		}
	}

	void OnDie()
	{
		StartCoroutine(Disable());

		Boss.TentacleDied(transform);
	}

	public void OnCollisionEnter(Collision collision)
	{
		PlayerDefender player = collision.transform.GetComponent<PlayerDefender>();
		if (player)
        {
			player.rigidbody.velocity = -collision.contacts[0].normal * 35;

			player.GetComponent<Player>().TakeDamage(nDamage, false);
        }
	}

	public void TriggerAttack()
    {
		// An attack already playing is not restarted, and a dead tentacle does not attack; idle is
		// queued to follow the attack.
		if(!animation.IsPlaying(sAttackAnim) && fHealth > 0)
		{
			animation.CrossFade(sAttackAnim, 0.25f);

			animation.CrossFadeQueued(sIdleAnim, 0.5f);
		}
    }

	IEnumerator Disable()
	{
		// Only a tentacle whose collider is still on plays the death. After the clip plus the 0.25
		// s fade, false is passed for the Collider components beneath it, and its drops spawn two
		// seconds later.
		if(collider.enabled == true)
		{
			animation.CrossFade(sDeathAnim, 0.25f);

			yield return new WaitForSeconds(animation[sDeathAnim].length + 0.25f);

			PxUtil.RecursiveSetChildComponentsTo<Collider>(transform, false);

			yield return new WaitForSeconds(2);

			SpawnStuff(true);
		}
	}
}
