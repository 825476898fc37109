/*
 * Drives the heart boss. HeartManager keeps calling GoToHole, which puts the boss at a hole, plays
 * the peek animations and fires three fan volleys. Killing the HeartHead calls HeadHit, which
 * starts GoneSwimmin: the boss moves to the current room, marks one globule vulnerable and
 * blinking, and swims while firing two-way volleys until globulesTillEndPhase reaches zero.
 * GlobuleDied lowers the health meter, reports kills to HeartManager and calls Death once all
 * globules are gone. StartBoss must run first, because it sets the child that SwimAnimation reads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Heart : Boss
{
    public Material DamagedPimple;
    public Material invertVulnerablePimple;
    private Transform myChild;
    public GameObject peekShoot;
    public GameObject swimShoot;
    public Transform theHead;

    public float fPeekLength;
    public int nPeekIterations;


    public float fBulletVelocity;
    public float fBulletAngleSpread;
    public int nBulletCount;

    public float fHeadHealth;

    public List<Transform> pimpleList = new List<Transform>();

    /// <summary>
    /// Number of globules currently made vulnerable. GoneSwimmin picks a new one only when this is
    /// zero, and GlobuleDied decrements it.
    /// </summary>
    int nPimplesVulnerable;

    public bool bIsSwimming;

    /// <summary>
    /// Total globule count, also used as the full scale of the health meter in UpdateHealth.
    /// </summary>
    private const int MAX_GLOB = 10;

    public AnimationClip[] peekClips;
    public AnimationClip peekOutClip;

    public AnimationClip burrowBackInHitClip;

    private WaitForSeconds WfSBlink = new WaitForSeconds(.15f);

    /// <summary>
    /// Globules not yet killed. Blinky keeps blinking a target while it is listed, and GoneSwimmin
    /// enrages when exactly three remain.
    /// </summary>
    List<Transform> stillHappyList = new List<Transform>();

    bool bIsLerping;
    int globulesAlive = MAX_GLOB;
    /// <summary>
    /// GoneSwimmin sets this to 1 whenever it makes a globule vulnerable, so a single kill then
    /// ends the swim phase.
    /// </summary>
    public int globulesTillEndPhase = 3;

    bool bIsShootScooting;

    bool bIsEnraged;


    /// <summary>
    /// Static so that HeartHead.Die can reach the boss without a reference.
    /// </summary>
    public static Heart theInstance = null;


    private WaitForSeconds WfSShoot = new WaitForSeconds(.02f);

    private Animation aSwimAnimation;
    public AnimationClip[] swimClips;

    public AnimationClip deathClip;
    /// <summary>
    /// Head health is a ninth of boss health, which matches HeartHead.Start. stillHappyList is
    /// copied from pimpleList so that removals leave pimpleList intact for ResetBoss. If another
    /// instance is already registered, this one destroys its parent object.
    /// </summary>
    public override void StartBoss()
    {
        myChild = transform.GetChild(0);
        theHead.GetComponent<HeartHead>().MiraculousRecovery();
        GuiListener.Instance.OpenGenericPopUpWindowMessage("Heart Worm: This heart is my domain! How dare you enter it?", GuiFormPopUp.eFormBG.Small, null);
        fHeadHealth = GameManager.GetBossHealth() / 9.0f;
        if (ItemSpawner == null)
        {
            ItemSpawner = GameManager.FindMe().GetCurrentRoom().ChooseRandomItem(EnemyInfoClass.ItemType.Any, true);
        }
        stillHappyList = new List<Transform>(pimpleList);

        if (theInstance == null)
        {
            theInstance = this;
        }
        else if (theInstance != this)
        {
            Destroy(transform.parent.gameObject);
        }
    }

    GameObject tempBullet;
    /// <summary>
    /// The first wait ends 0.1s before the move clip finishes, so the peek crossfade overlaps it.
    /// The final wait lasts the length of the reversed clip, so PickAHole, which yields on this
    /// coroutine, does not send the boss to another hole before it has backed out.
    /// </summary>
    public IEnumerator GoToHole(Transform theTrans)
    {
        transform.position = theTrans.position;
        transform.rotation = theTrans.rotation;

        // play the move animation

        yield return new WaitForSeconds( PlayMoveToPeek() - .1f);
        PickAndPlayPeekAnimation();

        yield return StartCoroutine(PeekOut());
        yield return new WaitForSeconds(BackOut()); 

    }

    /// <summary>
    /// Starts the peek clip at its end with speed -1, so it plays backwards. Returns the clip
    /// length as the time to wait.
    /// </summary>
    private float BackOut()
    {
        float time = 0;
        time = peekOutClip.length;
        SwimAnimation[peekOutClip.name].time = time;
        SwimAnimation[peekOutClip.name].speed = -1;

        SwimAnimation.CrossFade(peekOutClip.name, .25f);

        return time;
    }

    /// <summary>
    /// Returns the clip length so that GoneSwimmin waits for the whole hit animation before moving
    /// the boss.
    /// </summary>
    private float HeadHitAnimation()
    {
        float time = 0;
        time = burrowBackInHitClip.length;
        Sound.PlaySound(Sound.eSoundID.eHeartHurt, .7f);
        SwimAnimation.CrossFade( burrowBackInHitClip.name , .25f );

        return time;
    }

    /// <summary>
    /// Resets the time to 0 and the speed to 1, undoing the reversed settings left by BackOut.
    /// </summary>
    private float PlayMoveToPeek()
    {
        float time = 0;
        time = peekOutClip.length;
        SwimAnimation.Play(peekOutClip.name);
        SwimAnimation[peekOutClip.name].time = 0;
        SwimAnimation[peekOutClip.name].speed = 1;
        return time;
    }

    private float PickAndPlayPeekAnimation()
    {
        float time = 0;
        // The integer Random.Range excludes its upper bound, so the index always falls inside
        // peekClips.
        int index = Random.Range(0, peekClips.Length);
        
        time = peekClips[index].length;
        SwimAnimation.CrossFade(peekClips[index].name, .25f);
        return time;
    }
    
    /// <summary>
    /// Does not change any health value here; it only refreshes the boss meter with the current
    /// head health and fHealth.
    /// </summary>
    public override void TakeDamage(int damage)
    {
        Debug.Log("this is working atleast" + damage);
        GuiListener.Instance.UpdateBossHealthMeter((int)fHeadHealth, (int)fHealth, Color.green);
    }

    /// <summary>
    /// Pause stops the animation and UnPause plays it again.
    /// </summary>
    public override void Pause( )
    {
        if( aSwimAnimation )
        {
            aSwimAnimation.Stop();
        }
        base.Pause();
    }

    public override void UnPause( )
    {
        if (aSwimAnimation)
        {
            aSwimAnimation.Play();
        }
        base.UnPause();
    }

    /// <summary>
    /// Clearing bIsSwimming ends the GoneSwimmin loop and lets PickAHole send the boss to holes
    /// again. While a room change is pending, the boss is parked at x -200, out of the room.
    /// </summary>
    private void StopSwimming()
    {
        Debug.Log("Called stop swim");
        StopCoroutine("GoneSwimmin");
        ((HeartManager)myManager).KilledAGlob();
        bIsSwimming = false;
        theHead.GetComponent<HeartHead>().MiraculousRecovery();
        if( ((HeartManager)myManager).bIsWaitingForRoomChange )
        {
           transform.position = new Vector3( -200f , 0 , 0 ); 
        }
        
    }

    /// <summary>
    /// Restores the counters, stops the animation and all coroutines, parks the boss at x -200 and
    /// resets every globule. StartBoss later rebuilds stillHappyList.
    /// </summary>
    public override void ResetBoss()
    {
        bIsEnraged = false;
        nPimplesVulnerable = 0;
        globulesAlive = MAX_GLOB;
        
        myChild.animation.Stop();
        StopAllCoroutines();
        bIsSwimming = false;
        transform.position = new Vector3( -200.0f, 0f, 0f );
        for (int i = 0; i < pimpleList.Count; ++i)
            pimpleList[i].GetComponent<Globule>().Reset();
    }

    /// <summary>
    /// Expects stillHappyList to be non-empty, since it indexes the list with a random position.
    /// </summary>
    private void PickAPimple()
    {
        int index = Random.Range(0, stillHappyList.Count);
        stillHappyList[index].GetComponent<Globule>().SetVulernable(true);
        nPimplesVulnerable++;
        StartCoroutine(Blinky(stillHappyList[index]));
    }


    /// <summary>
    /// Toggles the target's renderer every 0.15s for as long as the target is in stillHappyList. A
    /// pause freezes the toggling but keeps the loop waiting. Once GlobuleDied removes the target,
    /// it is hidden and given the damaged material.
    /// </summary>
    private IEnumerator Blinky(Transform target)
    {
        bool inverse = true;

        target.renderer.material = invertVulnerablePimple;

        while (stillHappyList.Contains(target))
        {
            if (!bIsPaused)
            {
                if (inverse)
                {
                    target.GetComponent<MeshRenderer>().enabled = true;
                }
                else
                {
                    target.GetComponent<MeshRenderer>().enabled = false;
                }

                inverse = !inverse;
            }
            yield return WfSBlink;
        }

        target.GetComponent<MeshRenderer>().enabled = false;
        target.renderer.material = DamagedPimple;
    }

    private void Enrage()
    {
        bIsEnraged = true;
    }


    /// <summary>
    /// Looked up lazily from myChild, so it is only valid after StartBoss has set myChild.
    /// </summary>
    public Animation SwimAnimation
    {
        get
        {
            if(aSwimAnimation == null)
            {
                aSwimAnimation= myChild.animation;
            }
            return aSwimAnimation;
        }
    }

    private float PickAndPlaySwimAnimation()
    {
        float time = 0;

        // randomize the choice and the rotation
        int index = Random.Range(0, swimClips.Length);
        // Random.Range(0, 4) yields 0 to 3, giving a roll of 0, 90, 180 or 270 degrees.
        transform.localEulerAngles = new Vector3(0, 0, Random.Range(0, 4) * 90);

        time = swimClips[index].length;
        SwimAnimation.clip = swimClips[index];
        // When enraged, the clip plays at 1.25 speed, but the returned length stays unscaled; a 2s
        // clip ends after 1.6s while the caller still waits 2.25s in total.
        if (bIsEnraged)
        { 
            // if it's enraged, then make it faster
            SwimAnimation[swimClips[index].name].speed = 1.25f;
        }
       SwimAnimation.Play();

        return time;
    }

    /// <summary>
    /// Runs after the head is killed: it waits for the hit animation, then moves the boss to the
    /// current room's hole parent, then loops through swim and shoot cycles.
    /// </summary>
    private IEnumerator GoneSwimmin()
    {
         bIsSwimming = true;
         yield return new WaitForSeconds( HeadHitAnimation() );
        transform.position = ((HeartManager)myManager).GetCurrentRoomTransform().position;


        // A new globule is chosen only when none is vulnerable; the fight enrages as it drops to
        // three remaining globules.
        if (nPimplesVulnerable == 0)
        {
            if (stillHappyList.Count == 3)
                Enrage();
            PickAPimple();
            globulesTillEndPhase = 1;
        }

       
        // Each cycle waits half the clip, fires ShootScoot, then waits the other half plus 0.25s.
        // With a 2s clip that is 1s, the volley, then 1.25s. While paused, the loop checks once a
        // second.
        while (bIsSwimming)
        {
            if (!bIsPaused)
            {
                float time = PickAndPlaySwimAnimation();
                yield return new WaitForSeconds(time / 2f);
                yield return StartCoroutine(ShootScoot());
                yield return new WaitForSeconds(time / 2f + .25f);
                if (globulesTillEndPhase <= 0)
                {
                    StopSwimming();
                }
            }
            else
            { 
                yield return new WaitForSeconds( 1.0f ); 
            }
        }
    }

    /// <summary>
    /// The meter shows globulesAlive out of MAX_GLOB. After three kills it reads 7 of 10.
    /// </summary>
    private void UpdateHealth()
    {
        globulesAlive--;
        GuiListener.Instance.UpdateBossHealthMeter( globulesAlive , MAX_GLOB , Color.green);
    }

    /// <summary>
    /// HeartManager hears of a kill here only while globulesTillEndPhase stays nonzero. When it
    /// reaches zero, the StopSwimming called from GoneSwimmin reports the kill instead, so each
    /// kill is counted once. When the last globule dies, swimming stops and Death runs.
    /// </summary>
    public void GlobuleDied( Globule theGLOB )
    {
        UpdateHealth();
        stillHappyList.Remove(theGLOB.transform);
        globulesTillEndPhase--;
        if( globulesTillEndPhase != 0 )
        {
            ((HeartManager)myManager).KilledAGlob();
        }
        Sound.PlaySound(Sound.eSoundID.eHeartPop , 1f );

        nPimplesVulnerable--;
        if (globulesAlive <= 0)
        {
            StopSwimming();
            Sound.PlaySound(Sound.eSoundID.eHeartDeath, .7f);
            Death();
        }
    }
    
    /// <summary>
    /// Fires two fans of nBulletCount bullets from the head, one rotated +90 and one -90 degrees
    /// from the head's up. Each bullet angle is spread*i - spread*(n-1)/2, which centres the fan.
    /// For n = 5 and spread 10, the offsets are -20, -10, 0, 10 and 20.
    /// </summary>
    IEnumerator ShootScoot()
    {
        Transform container = GameManager.FindMe().GetCurrentRoom().EnemiesContainer.transform;
        for (int i = 0; i < nBulletCount; ++i)
        {
            GameObject tempBullet = (GameObject)Instantiate(swimShoot);
            Vector3 temp = theHead.position;
            // Bullets spawn at z 0, even if the head sits at another depth.
            temp.z = 0;
            tempBullet.transform.position = temp;
            var theEnemy = tempBullet.GetComponent<EnemyMob>();
            tempBullet.transform.parent = container;
            theEnemy.Init();
            theEnemy.MyMover.HandleEnter();
            tempBullet.rigidbody.drag = 0;
            tempBullet.rigidbody.isKinematic = false;
            tempBullet.rigidbody.velocity = Quaternion.Euler(0, 0, ( ((fBulletAngleSpread * i) - (fBulletAngleSpread * (nBulletCount - 1) / 2.0f)) + 90f ) ) * theHead.up * fBulletVelocity;

            yield return WfSShoot;
            // Each bullet gets its damage only after the 0.02s wait that follows its spawn.
            theEnemy.nDamage = GameManager.GetBossDamage();
        }
        for (int i = 0; i < nBulletCount; ++i)
        {
            GameObject tempBullet = (GameObject)Instantiate(swimShoot);
            Vector3 temp = theHead.position;
            temp.z = 0;
            tempBullet.transform.position = temp;
            var theEnemy = tempBullet.GetComponent<EnemyMob>();
            tempBullet.transform.parent = container;
            theEnemy.Init();
            theEnemy.MyMover.HandleEnter();
            tempBullet.rigidbody.drag = 0;
            tempBullet.rigidbody.isKinematic = false;
            tempBullet.rigidbody.velocity = Quaternion.Euler(0, 0, (((fBulletAngleSpread * i) - (fBulletAngleSpread * (nBulletCount - 1) / 2.0f)) - 90f)) * theHead.up * fBulletVelocity;

            yield return WfSShoot;
            theEnemy.nDamage = GameManager.GetBossDamage();
        }

    }

    /// <summary>
    /// Stops its own coroutines and the manager's, which ends PickAHole. It opens the exit, drops
    /// items, snaps to the pose of the child's first child and plays the death clip. It then
    /// updates missions and high scores, tracks two analytics events and starts the end sequence.
    /// </summary>
    override public void DeathEvent()
    {
        GuiListener.Instance.OpenGenericPopUpWindowMessage("Heart Worm: This is merely a setback!", GuiFormPopUp.eFormBG.Small, null);

        StopAllCoroutines();
        myManager.OpenExit();
        SpawnStuff(true);
 
        transform.position = myChild.GetChild(0).transform.position;
        transform.rotation = myChild.GetChild(0).transform.rotation;
        myChild.animation.CrossFade(deathClip.name, .25f);
        Sound.PlaySound(Sound.eSoundID.eBossVictory0, .7f);
        myManager.StopAllCoroutines();
        MissionManager.Instance.CheckHeartBoss();
        MissionManager.Instance.KillBossWithMinion();
        HighScoreManager.IncrementCountsForCompletedGame(GameManager.FindMe().MyPlayer);

        AppControllerFlurryBinding.Flurry_trackEvent("DefeatedBoss:" + this.GetType().ToString());
        AppControllerFlurryBinding.Flurry_trackEvent("BossesKilledPerSession");
        
        GameManager.FindMe().MyEndSequenceManager.DoEndSequence();
    }

    override public void FinishDie()
    { 
        Destroy( gameObject );
    }






    /// <summary>
    /// The parameter shadows the theHead field. It restores that head's health to fHeadHealth and
    /// starts the swim phase.
    /// </summary>
    public void HeadHit( HeartHead theHead )
    {
        Sound.PlayRandomCategorySound(Sound.eSoundID.ePlayerHit1);
        theHead.fHealth = fHeadHealth;
        StartCoroutine(GoneSwimmin());
        
    }

    /// <summary>
    /// Fires three hole volleys in a row; before each one it waits in one-second steps while
    /// paused.
    /// </summary>
    IEnumerator PeekOut()
    {

        for (int i = 0; i < 3; ++i )
        {

            while( bIsPaused )
                yield return new WaitForSeconds( 1.0f);

            yield return StartCoroutine( ShootFromHole() );
        }
    }

    /// <summary>
    /// Fires one fan centred on the head's up direction. Each bullet is placed at the head after
    /// Init and HandleEnter, and the volley ends with a 0.75s pause.
    /// </summary>
    IEnumerator ShootFromHole( )
    {
        Transform container = GameManager.FindMe().GetCurrentRoom().EnemiesContainer.transform;
        for (int i = 0; i < nBulletCount; ++i)
        {
            tempBullet = (GameObject)Instantiate(peekShoot);
            //should really just be a prefab bullet
            var theEnemy = tempBullet.GetComponent<EnemyMob>();
            tempBullet.transform.parent = container;
            theEnemy.Init();
            theEnemy.MyMover.HandleEnter( );
            tempBullet.transform.position = theHead.position;
            tempBullet.rigidbody.drag = 0;
            tempBullet.rigidbody.isKinematic = false;
            tempBullet.rigidbody.velocity = Quaternion.Euler(0, 0, fBulletAngleSpread * i - fBulletAngleSpread * (nBulletCount - 1) / 2.0f) * theHead.up * fBulletVelocity;



            yield return WfSShoot;
            theEnemy.nDamage = GameManager.GetBossDamage();
        }

        yield return new WaitForSeconds(  .75f);
    }

}
