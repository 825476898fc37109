/*
 * Runs the spleen boss in three phases. In phase 1 it ignores damage; each broken tentacle reports
 * through TentacleDied and leaves a marker that EmitAtBrokenTentacles fires mines from. The sixth
 * break runs MorphShell into phase 2, which halves damage until health runs out. Phase 3 then
 * refills health, frees the body to bounce at random speeds, doubles damage, and ends in Death.
 * ResetBoss destroys the markers and the form and restores every tentacle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Spleeeeeeeen : Boss
{
	/// <summary>
	/// Empty markers that copy each broken tentacle's position and rotation at the moment it
	/// breaks; they are children of this object.
	/// </summary>
	List<Transform> brokeTentacles = new List<Transform>();
	float fBulletVelocity = 8;
	public GameObject bulletMine;
	public GameObject currentForm;
	public GameObject firstForm;
	public GameObject thirdForm;
	/// <summary>
	/// Health refilled on entering phase 3; StartBoss sets it equal to fStartHealth.
	/// </summary>
	float fPhaseThreeHealth = 500;
	int phase = 1;
	float fMinRandomSpeed = 20;
	float fMaxRandomSpeed = 40;
	public float fStartHealth;
	/// <summary>
	/// Real time before which a collision cannot re-randomize the velocity.
	/// </summary>
	float fNextCollision;
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	void OnTriggerEnter(Collider theOther)
	{
		
	}
	
	Vector3 GetVelVector()
	{
		Vector2 v = GlobalHelper.GetRandom2DVector(fMinRandomSpeed, fMaxRandomSpeed, fMinRandomSpeed, fMaxRandomSpeed);
		// Random.Range(0,2) returns 0 or 1, so each axis flips sign with even odds, giving any of
		// the four quadrants.
		if(Random.Range(0,2) == 1) v.x *= -1;
		if(Random.Range(0,2) == 1) v.y *= -1;
		return (Vector3)v;
	}
	
	public override void StartBoss()
	{
		GuiListener.Instance.OpenGenericPopUpWindowMessage("Spleen: This tentacled Tenton is attacking me! Kill it off! Please!",GuiFormPopUp.eFormBG.Small,null);

        float health = GameManager.GetBossHealth();
        // A quarter of the shared boss health, used for phase 2 and again for phase 3.
        fStartHealth = health / 4;
		fPhaseThreeHealth = fStartHealth;
        NumberOfCellsToDrop = GameManager.GetBossCells()/4;
        nDamage = GameManager.GetBossDamage();
        
        if (ItemSpawner == null)
        {
			ItemSpawner = GameManager.FindMe().GetCurrentRoom().ChooseRandomItem(EnemyInfoClass.ItemType.Any, true);
        }

        fHealth = fStartHealth;

		if (currentForm == null)
        {
			currentForm = (GameObject)Object.Instantiate(firstForm);
			currentForm.transform.parent = transform;
			currentForm.transform.localPosition = Vector3.zero;
			
        }
        
        // Separate layers let the translate and spin clips play together, since Play stops clips
        // on its own layer. Speed -1 runs the spin backward until phase 3 sets it to 2.
        animation["SpleenTranslate"].layer = 0;
        animation["SpleenSpin"].layer = 1;
        animation.Play("SpleenTranslate");
        animation.Play("SpleenSpin");
        animation["SpleenSpin"].speed = -1;
		
		StartCoroutine(EmitAtBrokenTentacles());
    }

    public override void ResetBoss()
    {
		collider.enabled = false;
        if (currentForm != null)
        {
			Destroy(currentForm);
        }

		phase = 1;
        animation.Stop();
        rigidbody.isKinematic = true;

		for(int i = brokeTentacles.Count - 1; i >= 0; i--)
		{
			Destroy(brokeTentacles[i].gameObject);
		}
		
		brokeTentacles.Clear();
		// The true argument includes inactive tentacles as well.
		foreach (TentacleScript theTentacle in transform.root.GetComponentsInChildren<TentacleScript>(true))
			theTentacle.Restore();

        StopAllCoroutines();
    }
	
	void OnCollisionEnter(Collision theCollision)
	{
		Player player = theCollision.collider.GetComponent<Player>();
		if (player)
        {
            player.TakeDamage(nDamage,true);
		}
        
        // Only the free body in phase 3 re-randomizes on a collision, and at most once every 0.5
        // seconds of real time, so a run of contacts does not reroll on every frame.
        if(!rigidbody.isKinematic && Time.realtimeSinceStartup > fNextCollision)
        {
            fNextCollision = Time.realtimeSinceStartup + 0.5f;
            rigidbody.velocity = GetVelVector();
		}
	}

	public override void TakeDamage(int damage)
	{
        // Phase 1 ignores damage. Integer halving in phase 2 turns 5 into 2 and 1 into 0; phase 3
        // doubles damage.
        if (fHealth > 0 && phase > 1)
        {
        	if(phase == 2)
        	{
            	damage /= 2;
        	}
        	else if(phase == 3)
        	{
				damage *= 2;
        	}
        	
        	fHealth -= damage;
			Sound.PlayRandomCategorySound(Sound.eSoundID.ePlayerHit1);
        	if(phase == 2)
        	{
				GuiListener.Instance.UpdateBossHealthMeter((int)fHealth, (int)fStartHealth, Color.yellow);
        	}
        	else
        	{
				GuiListener.Instance.UpdateBossHealthMeter((int)fHealth, (int)fPhaseThreeHealth, Color.red);
        	}
        	StartCoroutine(FlashDamage());
            if (fHealth <= 0)
            {
				Sound.PlaySound(Sound.eSoundID.eSpleenTrans, 0.6f, false, Sound.eChannels.eFX);
				
				// Ending phase 2 refills health to fPhaseThreeHealth, stops the translate clip,
				// drops kinematic so physics bounces the body, and speeds up the spin. The phase
				// changes last.
				if(phase == 2)
                {
					animation.Stop("SpleenTranslate");
					fHealth = fPhaseThreeHealth;
					GuiListener.Instance.UpdateBossHealthMeter((int)fHealth, (int)fPhaseThreeHealth, Color.red);
					rigidbody.isKinematic = false;
					rigidbody.velocity = GetVelVector();
					currentForm.animation.Play("FlashRed");
                	animation["SpleenSpin"].speed = 2;
					Sound.FadeData fade = new Sound.FadeData();
					fade.theSound = Sound.eSoundID.eSpleenMusic3;
					fade.fVolume = 0.4f;
					fade.fDuration = 0.3f;
					Sound.instance.StartCoroutine(Sound.instance.FadeOutThenInMusic(fade));
					Debug.Log(fHealth + " its phase 3");
					SpawnStuff();
					phase = 3;
				}
				else if(phase == 3)
				{
					Death();
				}
            }
        }
	}
	
    public override void DeathEvent()
    {
		GuiListener.Instance.OpenGenericPopUpWindowMessage("Spleen: Thank you kindly for allowing me to continue to perform bodily functions!",GuiFormPopUp.eFormBG.Small,null);
        animation.CrossFade("SpinDie", 0.5f);
        StopCoroutine("FireWave");
        SpawnStuff(true);
        myManager.OpenExit();
        collider.enabled = false;
        Sound.PlaySound(Sound.eSoundID.eBossVictory0, 0.7f, false, Sound.eChannels.eFX);
        MissionManager.Instance.CheckSpleenBoss();
        AppControllerFlurryBinding.Flurry_trackEvent("DefeatedBoss:" + GetType().ToString());
        AppControllerFlurryBinding.Flurry_trackEvent("BossesKilledPerSession");
        
    }
	
	/// <summary>
	/// Runs while phase is below 3, firing one mine per marker along its up direction, then waiting
	/// 6, 7 or 8 seconds, since the int Random.Range excludes 9. The first pass runs at start, when
	/// no markers exist yet.
	/// </summary>
	public IEnumerator EmitAtBrokenTentacles()
	{
		while(phase < 3)
		{
			foreach(Transform thePlace in brokeTentacles)
			{
				GameObject temp = (GameObject)Object.Instantiate(bulletMine);
				if(temp == null)
				{
					Debug.Log("temp is null");
				}
				if(thePlace == null)
				{
					Debug.Log("the place is null");
				}
				temp.transform.position = thePlace.position;
				temp.rigidbody.velocity = (Quaternion.Euler(0,0,0) * thePlace.up) * fBulletVelocity;
			}
			yield return new WaitForSeconds(Random.Range(6,9));
		}
	}

	public void TentacleDied(Transform theTentacle)
	{
        Sound.PlaySound(Sound.eSoundID.eSpleenBreak, 0.7f, false, Sound.eChannels.eFX);
		Transform  tempTrans = new GameObject().transform;
		tempTrans.position = theTentacle.position;
		tempTrans.rotation = theTentacle.rotation;
        
		tempTrans.parent = transform;
        
		brokeTentacles.Add(tempTrans);
		
	    // The meter shows unbroken tentacles out of six, so two breaks show 4 of 6. The sixth
	    // break switches to a full yellow meter for phase 2.
	    int curHealth = 6 - brokeTentacles.Count;
		GuiListener.Instance.UpdateBossHealthMeter(curHealth,6,Color.green);
		if(brokeTentacles.Count == 6)
		{
			GuiListener.Instance.UpdateBossHealthMeter(1,1,Color.yellow);
			StartCoroutine(MorphShell());
		}
	}
	
	public IEnumerator MorphShell()
	{
		phase = 2;
        // The body collider is on only from phase 2; ResetBoss and DeathEvent turn it off again.
        collider.enabled = true;

		Sound.FadeData fade;
		fade = new Sound.FadeData();
		fade.theSound = Sound.eSoundID.eSpleenMusic2;
		fade.fVolume = 0.4f;
		fade.fDuration = 0.3f;
		Sound.instance.StartCoroutine(Sound.instance.FadeOutThenInMusic(fade));
		Sound.PlaySound(Sound.eSoundID.eSpleenTrans, 0.6f, false, Sound.eChannels.eFX);

		GameObject temp = (GameObject)Object.Instantiate(thirdForm);
        temp.transform.parent = transform;
        temp.transform.localPosition = Vector3.zero;

		temp.animation["FlashRed"].layer = 2;
		
		// Nine flips 0.15 seconds apart, about 1.35 seconds in all. Even steps show the new form
		// and hide the old, so i = 8 leaves the new form visible before the old one is destroyed.
		for(int i = 0; i < 9; i++)
		{
			if(i % 2 == 0)
			{
				PxUtil.RecursiveSetChildComponentsTo<MeshRenderer>(temp.transform,true);
				PxUtil.RecursiveSetChildComponentsTo<MeshRenderer>(currentForm.transform,false);
			}
			else
			{
				PxUtil.RecursiveSetChildComponentsTo<MeshRenderer>(temp.transform,false);
				PxUtil.RecursiveSetChildComponentsTo<MeshRenderer>(currentForm.transform,true);
			}
			yield return new WaitForSeconds(0.15f);
		}
	
		Destroy(currentForm);
		currentForm = temp;
	}
}
