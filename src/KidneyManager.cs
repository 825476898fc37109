/*
 * Handles the room side of the kidney fight. It links itself into the boss and starts the boss and
 * its music when the base manager allows it. It spawns the minions the boss asks for, and on reset
 * destroys them and restores the music and the boss. Minions are parented under this object, which
 * is how ResetBoss finds them. A vulnerable timer counts down in Update and is read through
 * GetIsVulnerable.
 */
using UnityEngine;

public class KidneyManager : BossManager
{
    public GameObject minionDupe;
	GameObject curMinionRock;
    float fVulnerableTime;
    int nMinionsSpawned;

    void Start()
    {
        // The boss's back-reference to this manager, through which Kidney calls SpawnMinion.
        myBoss.GetComponent<Kidney>().myManager = this;
        Debug.LogWarning("KIDNEY BOSS SPAWNING BITCH!!");
    }

    /// <summary>
    /// Starts the kidney and its music only when the base StartBoss agrees, and returns that same
    /// result.
    /// </summary>
    public override bool StartBoss()
    {
        if (base.StartBoss())
        {
            Debug.Log("trying to start..");
            myBoss.GetComponent<Kidney>().StartBoss();
            
            Sound.FadeData fade = new Sound.FadeData();
            fade.theSound = Sound.eSoundID.eKidneyMusic;
            fade.fVolume = 0.4f;
            fade.fDuration = 0.3f;
            Sound.instance.StartCoroutine(Sound.instance.FadeOutThenInMusic(fade));

            return true;
        }
        else
        {
            return false;
        }
    }

    public override void ResetBoss()
    {
		// Each spawned minion is a child of this object, so this loop destroys them all.
		for( int i = transform.childCount - 1; i >= 0; i-- )
		{
		 	Destroy(transform.GetChild(i).gameObject);
		}
		Sound.FadeData fade = new Sound.FadeData();
		fade.theSound = Sound.eSoundID.eMusic1;
		fade.fVolume = 0.25f;
		fade.fDuration = 0.7f;
		Sound.instance.StartCoroutine(Sound.instance.FadeOutThenInMusic(fade));

        base.ResetBoss();

        nMinionsSpawned = 0;

        myBoss.ResetBoss();
    }

    void Update()
    {
        // The timer can end slightly below zero; GetIsVulnerable treats anything not above zero as
        // not vulnerable.
        if (fVulnerableTime > 0)
        {
            fVulnerableTime -= Time.deltaTime;
        }
    }

    public override void OpenExit()
    {
        Sound.FadeData fade = new Sound.FadeData();
        fade.theSound = Sound.eSoundID.eMusic2;
        fade.fVolume = 0.25f;
        fade.fDuration = 0.7f;
        Sound.instance.StartCoroutine(Sound.instance.FadeOutThenInMusic(fade));
        
        base.OpenExit();
    }
    public override void OpenEntrance()
    {
        base.OpenEntrance();
    }

    public void SpawnMinion()
    {
        // Minions keep coming while the boss has health left, since a minion the player does not
        // turn never hurts it.
        if (myBoss.GetComponent<Kidney>().fHealth > 0)
        {
            nMinionsSpawned++;
            curMinionRock = (GameObject)Instantiate(minionDupe);

            curMinionRock.transform.parent = transform;
            // The minion starts 11 units above the manager.
            curMinionRock.transform.localPosition = new Vector3(0, 11f, 0);

            // The SuicideMinion sits on the first child and needs the boss transform to home in on
            // it once turned.
            curMinionRock.transform.GetChild(0).GetComponent<SuicideMinion>().theKidneyBossTrans = myBoss.transform;

            // PlayNow starts the travel to the origin at once, and TravelToHole3 is queued to
            // follow when that clip ends.
            curMinionRock.transform.GetChild(0).animation.PlayQueued("MinionTravelToOrigin", QueueMode.PlayNow);
            curMinionRock.transform.GetChild(0).animation.PlayQueued("TravelToHole3");
        }
    }

    public bool GetIsVulnerable()
    {
        if (fVulnerableTime > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    void SetVulnerable()
    {
        // Adds to any time left. A call, then a second call one second later, leaves three
        // seconds.
        fVulnerableTime += 2;
    }

    void FixedUpdate()
    {
    }

}
