/*
 * Runs the kidney boss fight. FireWave plays eleven bullet patterns in turn, with a two-second
 * pause after each, while FixedUpdate swings orbitParent back and forth about z. StartBoss starts
 * both, ResetBoss stops them and rewinds to the first pattern, and DeathEvent sets bStopFighting
 * so both stop. TakeDamage recolors the boss meter and calls Death at zero or below. Twice per
 * cycle FireWave asks its KidneyManager for a minion, and that manager sets myManager on this
 * object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Kidney : Boss
{
	/// <summary>
	/// Degrees added to the orbit's z angle on each physics step, once StartBoss copies it into
	/// vOrbit.
	/// </summary>
	float fOrbitSpeed = 0.4f;
	Vector3 vOrbit = new Vector3(0,0,0);
	/// <summary>
	/// A single cached 0.1-second wait, reused by every yield between shots in FireWave.
	/// </summary>
	WaitForSeconds WFStenth = new WaitForSeconds(0.1f);
	
    public Transform orbitParent;
	public GameObject bullet;
	public Transform firePoint;
	bool bStopFighting;
	public float fStartHealth;
	float fBulletVelocity = 10;
	float fSoundDelay = 0.02f;
	/// <summary>
	/// The sector that pattern 9 leaves empty, together with its opposite sector.
	/// </summary>
	int nIgnore;
	/// <summary>
	/// The angle shift for pattern 7, either 20 or 65 degrees.
	/// </summary>
	int offset;
	
	/// <summary>
	/// Index of the next pattern in FireWave, from 0 to 10; it goes back to 0 on wrap and in
	/// ResetBoss.
	/// </summary>
	int curAttack;
	
	/// <summary>
	/// Health starts at fStartHealth from the inspector rather than from GameManager, one hit for
	/// each minion that reaches the boss.
	/// </summary>
	public override void StartBoss()
	{
		// A drop item is chosen only when none is set yet, so a restarted fight keeps the earlier
		// choice.
		if (ItemSpawner == null)
		{
			ItemSpawner = GameManager.FindMe().GetCurrentRoom().ChooseRandomItem(EnemyInfoClass.ItemType.Any, true);
		}
        NumberOfCellsToDrop = GameManager.GetBossCells();

		GuiListener.Instance.OpenGenericPopUpWindowMessage("Renola: This is MY kidney, get your own!",GuiFormPopUp.eFormBG.Small,null);
        fHealth = fStartHealth;
        // The firing does not read the orbit speed, so the order of these two lines does not matter.
        StartCoroutine(FireWave());
        vOrbit.z = fOrbitSpeed;
	}

    public override void ResetBoss()
    {
		curAttack = 0;
        // Stopping coroutines here ends FireWave, so the next StartBoss begins at pattern 0 with
        // only the new firing loop running.
        StopAllCoroutines();
        vOrbit.z = 0;
        orbitParent.eulerAngles = new Vector3(0, 0, 0);
    }

	void FixedUpdate()
	{
		if(!bStopFighting)
		{
			orbitParent.eulerAngles += vOrbit;
			// eulerAngles reports z in the range 0 to 360, so a swing past +90 shows as 90 to 180
			// and a swing past -90 shows as 180 to 270; either one reverses the direction. At 0.4
			// per step, about 225 steps from 0 reach 90 and flip, so the parent sways between
			// roughly -90 and +90.
			if((orbitParent.eulerAngles.z >= 90 && orbitParent.eulerAngles.z < 180) 
				|| (orbitParent.eulerAngles.z <= 270 && orbitParent.eulerAngles.z > 180))
			{
				vOrbit.z *= -1;
			}
		}
	}
	
	public override void TakeDamage(int damage)
	{
		StartCoroutine(FlashDamage());
		fHealth -= damage;
		Color theColor = Color.green;
		// Meter color by fraction left. With fStartHealth 6: 5 gives 0.83 (green), 4 gives 0.667
		// (yellow, since it is not above 0.67), 2 gives 0.333 (still yellow), and 1 gives red.
		if((fHealth / fStartHealth) > 0.67)
		{
			theColor = Color.green;
		}
		else if((fHealth / fStartHealth) > 0.33)
		{
			theColor = Color.yellow;
		}
		else
		{
			theColor = Color.red;
		}
		GuiListener.Instance.UpdateBossHealthMeter((int)fHealth, (int)fStartHealth, theColor);
        Sound.PlayRandomCategorySound(Sound.eSoundID.ePlayerHit1);
        Sound.PlaySound(Sound.eSoundID.eKidneyBossHurt, 0.5f, false, Sound.eChannels.eFX);
        
        if (fHealth <= 0)
        {
            Death();
        }
	}
	
	/// <summary>
	/// Touching the boss body hurts the player by nDamage.
	/// </summary>
	void OnCollisionEnter(Collision theCollision)
	{
		Player player = theCollision.transform.GetComponent<Player>();
		if(player)
		{
			player.TakeDamage(nDamage,true);
		}
	}
	
	public override void DeathEvent()
    {
        MissionManager.Instance.CheckKidneyBoss();
        MissionManager.Instance.KillBossWithMinion();

		TapJoyPlugInManager.Instance.ActionComplete("YOUR_TAPJOY_ACTION_ID");
        AppControllerFlurryBinding.Flurry_trackEvent("DefeatedBoss:" + GetType().ToString());
        AppControllerFlurryBinding.Flurry_trackEvent("BossesKilledPerSession");
        GuiListener.Instance.OpenGenericPopUpWindowMessage("Renola: No! Please! We can share!",GuiFormPopUp.eFormBG.Small,null);
        animation.CrossFade("SpinDie", 0.5f);
        // bStopFighting ends the sway in FixedUpdate and the FireWave loop, and StopAllCoroutines
        // halts any volley in progress. Disabling the collider stops further contact with the
        // body.
        bStopFighting = true;
        StopAllCoroutines();
        SpawnStuff(true);
        myManager.OpenExit();
        collider.enabled = false;
        Sound.PlaySound(Sound.eSoundID.eBossVictory0, 0.7f, false, Sound.eChannels.eFX);
    }
	
	/// <summary>
	/// Spawns one bullet at firePoint moving at vel and turned to face its travel. Atan2(x, y)
	/// measures from +y toward +x, so (0,10) gives 0 degrees and (10,0) gives 90. The bullet is
	/// parented under the current room's projectile container.
	/// </summary>
	GameObject IntantiateBullet(Vector3 vel)
	{
		GameObject tempObj = (GameObject)Object.Instantiate(bullet);
		
		tempObj.transform.position = firePoint.position;
		tempObj.rigidbody.velocity = vel;
        float angle = Mathf.Atan2(vel.x, vel.y) * 180 / Mathf.PI;
		tempObj.transform.eulerAngles = new Vector3(0, 180, angle);
        tempObj.transform.parent = GameManager.FindMe().GetCurrentRoom().ProjectilesContainer.transform;
		return tempObj;
	}
	
	/// <summary>
	/// Each pass fires pattern curAttack, advances the index, and waits two seconds. Every angle
	/// rotates firePoint.up about z, so the patterns follow the swinging orbit.
	/// </summary>
	IEnumerator FireWave()
	{
		while(!bStopFighting)
		{
			switch(curAttack)
			{
				case 0:
					// Five shots fanning out from 30 to 78 degrees in 12-degree steps; case 1
					// mirrors this to the other side.
					for(int i = 0; i < 5; i++)
					{
						IntantiateBullet(Quaternion.Euler(0,0,(i * 12) + 30) * firePoint.up * fBulletVelocity);
						Sound.FireOverlapingSound(Sound.eSoundID.eEnemyAttack0,0.2f, fSoundDelay);
						yield return WFStenth;
					}
					break;
				case 1:
					for(int i = 0; i < 5; i++)
					{
						IntantiateBullet(Quaternion.Euler(0,0,(i * -12) - 30) * firePoint.up * fBulletVelocity);
						Sound.FireOverlapingSound(Sound.eSoundID.eEnemyAttack0,0.2f, fSoundDelay);
						yield return WFStenth;
					}
					break;
				case 2:
					IntantiateBullet(Quaternion.Euler(0,0,0) * firePoint.up * fBulletVelocity);
					Sound.FireOverlapingSound(Sound.eSoundID.eEnemyAttack0,0.2f, fSoundDelay);
					yield return WFStenth;
					
					// After the center shot, pairs open outward at ±6, ±12 and so on up to ±30
					// degrees.
					for(int i = 0; i < 5; i++)
					{
						IntantiateBullet(Quaternion.Euler(0,0,(i * 6) + 6) * firePoint.up * fBulletVelocity);
						IntantiateBullet(Quaternion.Euler(0,0,(i * -6) - 6) * firePoint.up * fBulletVelocity);
						Sound.FireOverlapingSound(Sound.eSoundID.eEnemyAttack0,0.2f, fSoundDelay);
						yield return WFStenth;
					}
					break;
				case 3:
					// Two pairs per step. One pair moves out from ±10 to ±90 while the other moves
					// in from ±80 to 0, so at i = 4 the shots land at ±90 and straight ahead.
					for(int i = 0; i < 5; i++)
					{
						IntantiateBullet(Quaternion.Euler(0,0,(i * 20) + 10) * firePoint.up * fBulletVelocity);
						IntantiateBullet(Quaternion.Euler(0,0,(i * -20) - 10) * firePoint.up * fBulletVelocity);
						IntantiateBullet(Quaternion.Euler(0,0,(4-i) * 20) * firePoint.up * fBulletVelocity);
						IntantiateBullet(Quaternion.Euler(0,0,(4-i) * -20) * firePoint.up * fBulletVelocity);
						Sound.FireOverlapingSound(Sound.eSoundID.eEnemyAttack0,0.2f,fSoundDelay);
						yield return WFStenth;
					}
					break;
				case 4:
					// The same shape with 70-degree steps, so the angles wrap past a full turn: i
					// = 0 gives ±30 and ±280, and i = 4 gives ±310 and 0.
					for(int i = 0; i < 5; i++)
					{
						IntantiateBullet(Quaternion.Euler(0,0,(i * 70) + 30) * firePoint.up * fBulletVelocity);
						IntantiateBullet(Quaternion.Euler(0,0,(i * -70) - 30) * firePoint.up * fBulletVelocity);
						IntantiateBullet(Quaternion.Euler(0,0,(4-i) * 70) * firePoint.up * fBulletVelocity);
						IntantiateBullet(Quaternion.Euler(0,0,(4-i) * -70) * firePoint.up * fBulletVelocity);
						Sound.FireOverlapingSound(Sound.eSoundID.eEnemyAttack0,0.2f, fSoundDelay);
						yield return WFStenth;
					}
					break;
				case 5:
					// Nine pairs sweep from ±9 to ±153 degrees.
					for(int i = 0; i < 9; i++)
					{
						IntantiateBullet(Quaternion.Euler(0,0,(i * 18) + 9) * firePoint.up * fBulletVelocity);
						IntantiateBullet(Quaternion.Euler(0,0,(i * -18) - 9) * firePoint.up * fBulletVelocity);
						Sound.FireOverlapingSound(Sound.eSoundID.eEnemyAttack0,0.2f, fSoundDelay);
						yield return WFStenth;
					}
					break;
				case 6:
					// One shot every 10 degrees around a full circle, which takes 3.6 seconds.
					for(int i = 0; i < 36; i++)
					{
						IntantiateBullet(Quaternion.Euler(0,0,i * 10) * firePoint.up * fBulletVelocity);
						Sound.FireOverlapingSound(Sound.eSoundID.eEnemyAttack0,0.2f, fSoundDelay);
						yield return WFStenth;
					}
					break;
				case 7:
					// Random.Range(0,10) returns 0 to 9, so values 6 to 9 (four in ten) pick the
					// 65-degree offset. Four groups sit 90 degrees apart, each with four bullets
					// 10 degrees apart, and all sixteen fire in the same frame with no yield.
					offset = 20;
					if(Random.Range(0,10) > 5)
					{
						offset = 65;
					}
					for(int i = 0; i < 4; i++)
					{
						for(int j = 0; j < 4; j++)
						{
							IntantiateBullet(Quaternion.Euler(0,0,(i * 90) + (j * 10) - offset) * firePoint.up * fBulletVelocity);
						}
						Sound.FireOverlapingSound(Sound.eSoundID.eEnemyAttack0,0.2f, fSoundDelay);
					}
					break;
				case 8:
					// Two opposite shots per step, rotating 15 degrees each step, so the 24 steps
					// turn the pair through a full circle.
					for(int i = 0; i < 24; i++)
					{
						IntantiateBullet(Quaternion.Euler(0,0,i * 15) * firePoint.up * fBulletVelocity);
						IntantiateBullet(Quaternion.Euler(0,0,(i * 15) + 180) * firePoint.up * fBulletVelocity);
						Sound.FireOverlapingSound(Sound.eSoundID.eEnemyAttack0,0.2f, fSoundDelay);
						yield return WFStenth;
					}
					break;
				case 9:
					// Splits the circle into six 60-degree sectors and leaves nIgnore and its
					// opposite empty for all 24 steps; for example, nIgnore 1 skips the sectors at
					// 60 and 240 degrees. Each of the other four sectors gets three shots at -30,
					// -10 and +10 around its center, twelve shots per step.
					nIgnore = Random.Range(0, 6);
					for(int i = 0; i < 24; i++)
					{
						for(int j = 0; j < 6; j++)
						{
							if(j != nIgnore && j != ((nIgnore + 3) %6))
							{
								for(int k = 0; k < 3; k++)
								{
									IntantiateBullet(Quaternion.Euler(0,0,(j * 60) + (k * 20) - 30) * firePoint.up * fBulletVelocity);
								}
							}
						}
						Sound.FireOverlapingSound(Sound.eSoundID.eEnemyAttack0,0.2f, fSoundDelay);
						yield return WFStenth;
					}
					break;
				case 10:
					// Four arms 90 degrees apart, turned 2 degrees per step, sweeping 70 degrees
					// over the 36 steps.
					for(int i = 0; i < 36; i++)
					{
						for(int j = 0; j < 4; j++)
						{
							IntantiateBullet(Quaternion.Euler(0,0,(j * 90) + ((float)i * 2)) * firePoint.up * fBulletVelocity);
						}
						Sound.FireOverlapingSound(Sound.eSoundID.eEnemyAttack0,0.2f, fSoundDelay);
						yield return WFStenth;
					}
					break;
				default:
					break;
			}
			
			// curAttack reaches 6 after pattern 5 and 11 after pattern 10. Each of these calls for
			// a minion, giving two per eleven-pattern cycle, and 11 wraps back to pattern 0. The
			// cast requires myManager to be a KidneyManager.
			curAttack++;
			
			if(curAttack == 6)
			{
				((KidneyManager)myManager).SpawnMinion();
			}
			else if(curAttack > 10)
			{
				((KidneyManager)myManager).SpawnMinion();
				curAttack = 0;
			}
			
			yield return new WaitForSeconds(2);
		}
	}
	
	/// <summary>
	/// Creates nQuantity bullets at firePoint with no velocity and no parent, in creation order;
	/// zero gives an empty list.
	/// </summary>
	List<GameObject> GetListOfBullets(int nQuantity)
	{
		List<GameObject> tempList = new List<GameObject>();
		
		for(int i = 0; i < nQuantity; i++)
		{
			tempList.Add((GameObject)Object.Instantiate(bullet));
			tempList[tempList.Count - 1].transform.position = firePoint.position;
		}
		
		return tempList;
	}
}
