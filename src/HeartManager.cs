/*
 * Coordinates the heart fight across four sets of holes. Start gathers the children of each hole
 * parent; StartBoss locks the doors, starts the boss and runs PickAHole. PickAHole sends the Heart
 * to a random hole in the current set whenever it is not paused, swimming or waiting for a room
 * change. KilledAGlob opens doors and advances nCurrentHole at set kill counts, and
 * MovedToNextRoom clears the wait flag.
 */
using UnityEngine;
using System.Collections;

public class HeartManager : BossManager
{
    public MuscleDoor[] heartDoors;
    
    int nNumGlobsKilled;

    /// <summary>
    /// Indexed first by room, then by hole. Start assumes holeParents has at least four entries.
    /// </summary>
    private Transform[][] holes;
    private int nCurrentHole;
    public Transform[] holeParents;

    public bool bIsWaitingForRoomChange;


    // Use this for initialization
    void Start()
    {
        holes = new Transform[4][];
        for (int i = 0; i < 4; ++i)
        {
            Transform temp = holeParents[i];
            holes[i] = new Transform[temp.childCount];
            for (int j = 0; j < temp.childCount; ++j)
            {
                holes[i][j] = temp.GetChild(j);
            }
        }
    }


    public Transform GetCurrentRoomTransform()
    {
            return holeParents[nCurrentHole];
    }



    public override void Pause()
    {
        myBoss.Pause();
        base.Pause();
    }
    public override void UnPause()
    {
        myBoss.UnPause();
        base.UnPause();
    }

    public override void ResetBoss()
    {
        nNumGlobsKilled = 0;
        // Hole set 0 is used first; nCurrentHole also picks the room that GetCurrentRoomTransform
        // returns.
        nCurrentHole = 0; // the top hole to start

        Sound.FadeData fd = new Sound.FadeData();
        fd.theSound = Sound.eSoundID.eMusic5;
        fd.fVolume = .25f;
        fd.fDuration = .7f;

        bIsWaitingForRoomChange = false;
        StopAllCoroutines();
        Sound.instance.StartCoroutine(Sound.instance.FadeOutThenInMusic(fd));
        heartDoors[0].ResetDaDoorz();
        heartDoors[1].ResetDaDoorz();
        heartDoors[2].ResetDaDoorz();
        base.ResetBoss();
        myBoss.ResetBoss();
        inDoor.ResetDaDoorz();

    }
    public override bool StartBoss()
    {
        if (base.StartBoss()) {

            Sound.FadeData fd = new Sound.FadeData();
            fd.theSound = Sound.eSoundID.eHeartMusic;
            fd.fVolume = .4f;
            fd.fDuration = .3f;
            Sound.instance.StartCoroutine(Sound.instance.FadeOutThenInMusic(fd));
            foreach (MuscleDoor theDoor in heartDoors)
                theDoor.Lock();
            myBoss.StartBoss();
            StartCoroutine(PickAHole());
            return true;
        }
      
        return false;
    }

    void Update()
    {
    }

    private void OpenHeartDoor( int door )
    {
        heartDoors[door].Open();
        heartDoors[door].UnLock();
    }

    public void KilledAGlob()
    {
        nNumGlobsKilled++;
        // Only the exact counts 2, 4 and 7 act. The second kill, for example, opens door 0,
        // switches to hole set 1 and holds peeking until MovedToNextRoom. Counts after 7 do
        // nothing.
        switch (nNumGlobsKilled)
        {
            case 2:
                bIsWaitingForRoomChange = true;
                OpenHeartDoor(0);
                nCurrentHole = 1;
                break;
            case 4:
                bIsWaitingForRoomChange = true;
                OpenHeartDoor(1);
                nCurrentHole = 2;
                break;
            case 7:
                bIsWaitingForRoomChange = true;
                OpenHeartDoor(2);
                nCurrentHole = 3;
                break;
        }
    }

    public void MovedToNextRoom()
    {
        bIsWaitingForRoomChange = false;
    }
    

    private IEnumerator PickAHole( )
    {
        while (true)
        {
            // Peeks are skipped while paused, while the boss swims after a head kill, or while a
            // room change is pending.
            if (!bIsPaused && !((Heart)myBoss).bIsSwimming && !bIsWaitingForRoomChange )
            {
                
                Debug.Log("trying to peek");
                yield return StartCoroutine(((Heart)myBoss).GoToHole(holes[nCurrentHole][Random.Range(0, holes[nCurrentHole].Length)]));
            }
            // Adds 2s after each peek, and also between checks while a peek is blocked.
            yield return new WaitForSeconds(2.0f);
        }
    }
}
