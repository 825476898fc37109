/*
 * Runs one physics-driven enemy. Start calls Init, which caches the transform and rigidbody,
 * applies subclass defaults, and initialises MyMover and MyAttack with this enemy. It then sets
 * damage, health, animation speeds and the episode texture. Movement goes through MyMover and
 * firing through MyAttack, while vel keeps the last sampled velocity that Update turns the enemy
 * to face. Hits open a recovery window, and death disables the enemy before it reports kills or is
 * destroyed.
 */
using UnityEngine;
using System.Collections;

public class EnemyMob : Enemy
{
	/// <summary>
	/// Set by Recover during the damage flash; TakeDamage ignores every hit while it is true.
	/// </summary>
	protected bool IsRecovering;
	protected bool IsAttacking;
	public EnemyInfoClass Defaults;
	public EnemyLevelInfo LevelInfo;
	public EnemyMover MyMover;
	public EnemyType MyType;
	public EnemyAttack MyAttack;
	public Texture Ep1Texture;
	public Texture Ep2Texture;
	public Texture Ep3Texture;
	public Texture Ep4Texture;
	public Texture Ep5Texture;
	
	public float AnimationSpeed = 1.0F;
	public Renderer MyRenderer;
	public GameObject MyMesh;
	public Animation MyAnimation;
	
	public GameObject BaseProjectile;
	private GameManager MyManager;
	
	private float fEnemySpawnRange = 2.5F;
	/// <summary>
	/// SpawnEnemies sets this before the new enemy's Start runs, so Init calls HandleEnter and the
	/// mover starts its in-room behaviour at once.
	/// </summary>
	public bool bShouldHandleRoomEnterOnSpawn = false;
	
	private float fLastAngle;
	private Vector3 vLastVel;
	/// <summary>
	/// Last sampled velocity, refreshed after moves and collision exits; Update turns the enemy to
	/// face it.
	/// </summary>
	public Vector3 vel;
	
	Transform myTrans;
	Rigidbody myRigidBody;
	
	void Start()
	{
		Init();
	}
	
	/// <summary>
	/// Physics runs only while the enemy is on screen; off screen the body is kinematic and asleep.
	/// </summary>
	void OnBecameVisible()
	{
		rigidbody.isKinematic = false;
		rigidbody.WakeUp( );
	}
	
	void OnBecameInvisible()
	{
		rigidbody.isKinematic = true;
		rigidbody.Sleep( );
	}
	
	public virtual void Init()
	{
		MyManager = GameManager.FindMe();
		if(myTrans == null)
		{
			myTrans = transform;
		}
		if(myRigidBody == null)
		{
			myRigidBody = rigidbody;
		}
			
		vel = myRigidBody.velocity;
		// Runs before the mover and attack are initialised, so subclass settings are already in
		// place when they start.
		SetDefaults();
		
		MyMover.Init(this);
		MyAttack.Init(this);
		InitHealth();
		
		if(MyAnimation == null)
		{
			Debug.Log("No Animation on: " + gameObject.name);
		}
		if(MyAnimation && MyAnimation.GetClip("idle"))
		{
			MyAnimation["idle"].speed = AnimationSpeed;
		}
		if(MyAnimation && MyAnimation.GetClip("attack"))
		{
			MyAnimation["attack"].speed = AnimationSpeed;
		}
		SetCorrectTexture();
		if(bShouldHandleRoomEnterOnSpawn)
		{
			HandleEnter();
		}
	}
	
	/// <summary>
	/// Episodes outside 1 to 5 leave the texture unchanged. Because sharedMaterial is edited, every
	/// renderer sharing that material changes too.
	/// </summary>
	public void SetCorrectTexture()
	{
		if(MyRenderer)
		{
			switch(MyManager.Episode)
			{
			case 1:
				MyRenderer.sharedMaterial.SetTexture("_MainTex", Ep1Texture);
				break;
			case 2:
				MyRenderer.sharedMaterial.SetTexture("_MainTex", Ep2Texture);				
				break;
			case 3:
				MyRenderer.sharedMaterial.SetTexture("_MainTex", Ep3Texture);					
				break;				
			case 4:
				MyRenderer.sharedMaterial.SetTexture("_MainTex", Ep4Texture);					
				break;
			case 5:
				MyRenderer.sharedMaterial.SetTexture("_MainTex", Ep5Texture);	
			break;
			}
		}
			
	}
	
	public void InitHealth()
	{
		nDamage = LevelInfo.BaseDamage;
		fHealth = LevelInfo.Health;		
	}
	
	void OnCollisionEnter(Collision other)
	{
		MyMover.Collision(other);
	}
	
	protected virtual void SetDefaults()
	{
	}
	
	public override void TakeDamage(int damage, bool passive)
	{
		TakeDamage(damage, passive, null);
	}
	
	public override void TakeDamage(int damage, bool passive, PlayerSpecial playerSpecial)
	{
		if(!IsRecovering)
		{
			// The player's special may alter the damage first. Health at or below zero kills;
			// anything else starts Recover. For example, health 10 taking 4 leaves 6 and starts
			// recovery.
			int nDmg = SpecialTakeDamage(damage, passive, playerSpecial);
			Sound.PlayRandomCategorySound(Sound.eSoundID.ePlayerHit1);
			fHealth -= nDmg;
			
			if(fHealth <= 0)
			{
				Die();
			}
			else
			{
				StartCoroutine(Recover());
			}
		}
	}
	
	public virtual void HandleExit()
	{
		MyMover.HandleExit();
	}
	
	public virtual void HandleEnter()
	{
		MyMover.HandleEnter();
	}
	
	void OnCollisionExit(Collision other)
	{
		vel = myRigidBody.velocity;
	}
	
	void Update()
	{
		// Heading in degrees, moved into 0 to 360 and then shifted by -90 so the up axis follows
		// the motion. A vel of (0,1) gives 0, and a vel of (-1,0) gives 90.
		float fCurrentAngle = (Mathf.Atan2(vel.y, vel.x) * Mathf.Rad2Deg);
		if(fCurrentAngle < 0)
		{
			fCurrentAngle+=360.0F;
		}
		fCurrentAngle-=90.0F;
		
		float BaseRotationSpeed = 3.0F;
		// Turns a fraction of 3 × deltaTime of the remaining way each frame, so the turn eases in
		// rather than snapping.
		myTrans.rotation = Quaternion.Lerp(myTrans.rotation, Quaternion.Euler(new Vector3(0.0F, 0.0F, fCurrentAngle)), BaseRotationSpeed * Time.deltaTime);
		
	}
	
	public virtual void Move()
	{
		MyMover.Move();
		vel = myRigidBody.velocity;
	}
	
	public IEnumerator AttackAfterDelay(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		Attack(true);
	}
	
	/// <summary>
	/// With a target, the attack clip restarts and MyAttack fires along the vector to the target. A
	/// repeating attack schedules RegenerateAttack, which calls back here after
	/// Defaults.AttackDelay. This continues until the target is null and StopAttacking ends the
	/// loop.
	/// </summary>
	public virtual void Attack(bool isOneShot)
	{
		if(MyAttack.IsFrozen())
		{
			return;
		}
		
		if(MyAttack.AttackTarget != null)
		{
			if(MyAnimation && MyAnimation.GetClip("attack"))
			{
				MyAnimation.Stop();
				MyAnimation.Play("attack");
			}
			
			MyAttack.Attack(MyAttack.AttackTarget.transform.position - transform.position);
			if(!isOneShot)
			{
				StartCoroutine("RegenerateAttack");
			}
		}
		else
		{
			StopAttacking();
		}
	}
	
	public virtual EnemyProjectile CloneProjectile()
	{
		GameObject goInstantiated = (GameObject)GameObject.Instantiate(BaseProjectile);
		
		if(MyManager.GetCurrentRoom() != null && MyManager.GetCurrentRoom().ProjectilesContainer)
		{
			goInstantiated.transform.parent = MyManager.GetCurrentRoom().ProjectilesContainer.transform;
		}
		EnemyProjectile MyProjectile = goInstantiated.GetComponent<EnemyProjectile>();
		
		MyProjectile.Init(nDamage);
		MyProjectile.transform.position = transform.position;
		return MyProjectile;
	}
	
	public override void Die()
	{
		Die(true);
	}
	
	public override void Die(bool shouldSpawnEnemies)
	{
		Die(shouldSpawnEnemies, true);
	}
	
	public override void Die(bool shouldSpawnEnemies, bool shouldSpawnStuff)
	{
		// Renderers and collider go off first, so the dying enemy is not seen or hit again. With
		// shouldSpawnStuff, kills are reported to missions and analytics before SpawnStuff runs;
		// otherwise the object is destroyed at once.
		TurnOffRenderers();
		GetComponent<Collider>().enabled = false;
		MyAttack.Die(shouldSpawnEnemies);
		StopCoroutine("MoveCloserToTarget");
		StopCoroutine("RegenerateAttack");
		StopCoroutine("AttackAfterDelay");
		StopCoroutine("MoveOnRepeat");
		
		Sound.FireOverlapingSound(Sound.eSoundID.eDeath0, 0.3f, 0.05f);
		
		ParticleController.PlaceParticle(
			ParticleController.eParticleType.eExplode, 
			transform.position, 
			new Vector3(-15.0F, -15.0F, -15.0F), 
			new Vector3(15.0F, 15.0F, 15.0F), 	
			0.0F,
			90.0F,
			0.0F, 
			0.0F, 
			false);
		
		if(shouldSpawnStuff == true)
		{
			MissionManager.Instance.KillCount();
			MissionManager.Instance.KilledCilia(GetType());
			MissionManager.Instance.KillHarmlessAmoeba(GetType());
			AppControllerFlurryBinding.Flurry_trackEvent("EnemiesKilledPerSession");
			MissionManager.Instance.KillEnemyWithMinion();
			MissionManager.Instance.PlayerKilledKEnemyInVeins = true;
			
			SpawnStuff();
		}
		else
		{
			FinishDie();
		}
	}
	
	public override void FinishDie()
	{
		GameObject.Destroy(gameObject);
	}
	
	public void Attract()
	{
		StartCoroutine(MoveCloserToTarget());
	}
	
	/// <summary>
	/// Runs every 0.1 s until MyMover.Target is null. Until the enemy first comes within 1 unit,
	/// its velocity is set to the seek vector, so speed equals distance. After that it orbits:
	/// inside 0.5 units a force pushes it out, from 0.5 to 1 a force pulls it in, and beyond 1 a
	/// force of 4 × the offset pulls it back. At 0.4 units the push is 1.6, directed away from the
	/// target.
	/// </summary>
	IEnumerator MoveCloserToTarget()
	{
		bool orbiting = false;
		while(MyMover.Target != null)
		{
			Vector3 seekVector = MyMover.Target.transform.position - transform.position;
			if(seekVector.magnitude <= 1.0F)
			{
				orbiting = true;
				
				if( seekVector.magnitude <= 0.5F ) {
					rigidbody.AddForce( seekVector * -4.0F );
				} else {
					rigidbody.AddForce( seekVector * 4.0F );
				}
				
			}
			else if(orbiting)
			{
				rigidbody.AddForce(seekVector * 4.0F);
			}
			else
			{
				rigidbody.velocity = seekVector;
			}
			yield return new WaitForSeconds(0.1F);
		}
	}
	
	public void StartAttacking(GameObject go)
	{
		MyAttack.bIsAttacking = true;
		MyAttack.AttackTarget = go;
		Attack(false);
	}
	
	public void StopAttacking()
	{
		MyAttack.bIsAttacking = false;
		
		if(MyAnimation && MyAnimation.GetClip("idle"))
		{
			MyAnimation.Play("idle");
		}
		StopCoroutine("RegenerateAttack");
	}
	
	IEnumerator RegenerateAttack()
	{
		yield return new WaitForSeconds(Defaults.AttackDelay);
		Attack(false);
	}
	
	public virtual IEnumerator Recover()
	{
		IsRecovering = true;
		yield return StartCoroutine(FlashDamage());
		transform.localScale = vInitialScale.HasValue ? vInitialScale.Value : Vector3.one;
		IsRecovering = false;
	}
	
	/// <summary>
	/// Needs a current room. Each new enemy uses the room's current level y and lands at a random
	/// x,y offset of up to fEnemySpawnRange from this enemy.
	/// </summary>
	public void SpawnEnemies(int nNumber, EnemyInfoClass spawner)
	{
		if(MyManager.GetCurrentRoom() != null)
		{
			for(int i = 0; i < nNumber; i++)
			{
				EnemyMob newEnemy = MyManager.GetCurrentRoom().InstantiateEnemy(spawner,
					MyManager.GetCurrentRoom().theCurrentLevel.y);
				newEnemy.transform.position = transform.position + new Vector3(Random.Range(-fEnemySpawnRange, fEnemySpawnRange), Random.Range(-fEnemySpawnRange, fEnemySpawnRange), 0);
				newEnemy.bShouldHandleRoomEnterOnSpawn = true;
			}
		}
	}
	
	void OnDestroy()
	{
		GameManager me = GameManager.FindMe();
		if(me != null)
		{
			me.AnotherEnemyWillDie();
		}
	}

	/// <summary>
	/// Moves every frequency seconds unless attacking, and stops once MyAttack reports frozen.
	/// HunterEnemyMover starts and stops this coroutine by name.
	/// </summary>
	public IEnumerator MoveOnRepeat(float frequency)
	{
		WaitForSeconds WfS = new WaitForSeconds(frequency);
		while(!MyAttack.IsFrozen())
		{
			if(!MyAttack.bIsAttacking)
			{
				MyMover.Move();
			}
			
			yield return WfS;
		}
	}

	public void PauseAttack()
	{
		MyAttack.Die();
	}
}
