/*
 * Runs the stomach boss as a fixed script of five minion waves rather than a single body to hit.
 * Each wave spawns lines of minions, one per frame, along the edges of a square around this
 * object, and keeps them in tempList until it launches them across the square. Minions report
 * deaths through the static StomachGuyDied, which moves the health meter and ends the fight near
 * the total count. StartBoss must run first, since it sets the totals, the event handler and the
 * wave script; ResetBoss stops the script and clears its list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class StomachMan : BossManager
{
    public GameObject[] WaveGuys;
    /// <summary>
    /// Launch speed given to every minion; WaveFive's stagger is also derived from it.
    /// </summary>
    private float fSpeed = 9;
    /// <summary>
    /// Half the side of the spawn square: each line sits 18 units from the centre.
    /// </summary>
    private float fSpawnPosition = 18;
    /// <summary>
    /// Minions per line. The spacing, the total health and the index ranges used to launch each
    /// line all depend on it.
    /// </summary>
    private int nProjectileNumber = 15;
    private int nGuysDead = 0;
    /// <summary>
    /// Spacing between minions in a line, set in Start.
    /// </summary>
    private float fMultiplier;
    /// <summary>
    /// Holds only the minion most recently made by MakeBullet.
    /// </summary>
    private GameObject temp;

    /// <summary>
    /// Minions spawned but not yet launched, in spawn order: the first line fills indices 0 to 14,
    /// the second 15 to 29, and so on. Every wave reads these ranges, so each wave must start with
    /// the list empty and clear it after launching.
    /// </summary>
    private List<GameObject> tempList = new List<GameObject>();

    delegate void StomachNoParameters();
    /// <summary>
    /// Static so that minions can report a death through StomachGuyDied without a reference to this
    /// manager. It is null outside a running fight, which makes those reports do nothing.
    /// </summary>
    static event StomachNoParameters evnt_ALittleGuyDied;

    private int nCurrentHealth;
    private int nTotalHealth;

    void Start()
    {
        // (18 * 2) / 15 = 2.4, so the positions i * 2.4 - 18 run from -18 at i = 0 to 15.6 at i =
        // 14.
        fMultiplier = (fSpawnPosition * 2) / nProjectileNumber;
    }

    void Update()
    {
    }

    IEnumerator UltimateCoroutine()
    {
        // Each wave is awaited to its end before the fixed pause, so the pauses of 11, 11, 10 and
        // 9 seconds count from a wave's last launch.
        yield return StartCoroutine("WaveOne");

        yield return new WaitForSeconds(11);

        yield return StartCoroutine("WaveTwo");

        yield return new WaitForSeconds(11);

        Debug.Log("wave three");
        yield return StartCoroutine("WaveThree");

        yield return new WaitForSeconds(10);

        Debug.Log("wave four");
        yield return StartCoroutine("WaveFour");

        yield return new WaitForSeconds(9);

        Debug.Log("wave five");
        yield return StartCoroutine("WaveFive");
    }

    public int GetNumCells()
    {
        // Splits the boss's cell reward evenly over the minions, rounding up: 100 cells over 390
        // minions gives 0.26, so 1 cell each. nTotalHealth is set only in StartBoss.
        int cellsPerGuy = Mathf.CeilToInt((float) GameManager.GetBossCells() / nTotalHealth);
        return cellsPerGuy;
    }

    public override bool StartBoss()
    {
        if (base.StartBoss())
        {
            myBoss.StartBoss();
            // Clearing the event before subscribing keeps a restarted fight from calling
            // UpdateHealthMeter more than once per death.
            evnt_ALittleGuyDied = null;
            evnt_ALittleGuyDied += new StomachNoParameters(UpdateHealthMeter);

            // The five waves spawn 4, 6, 8, 4 and 4 lines of 15 minions, which is 26 lines and 390
            // minions in all.
            nTotalHealth = nProjectileNumber * 26;
            nCurrentHealth = nTotalHealth;

            // Started by name. It drives the whole fight and stops only when the last wave returns
            // or StopAllCoroutines runs.
            StartCoroutine("UltimateCoroutine");

            Sound.FadeData fadeData = new Sound.FadeData();
            fadeData.theSound = Sound.eSoundID.eStomachMusic;
            fadeData.fVolume = 0.4f;
            fadeData.fDuration = 0.3f;
            Sound.instance.StartCoroutine(Sound.instance.FadeOutThenInMusic(fadeData));

            return true;
        }

        return false;
    }

    public override void ResetBoss()
    {
        base.ResetBoss();

        // StartBoss resets the health totals, so only the death count needs clearing here.
        nGuysDead = 0;

        // Stopping the coroutines first keeps a running wave from spawning more minions after the
        // children are destroyed; the minions it had listed but not launched are forgotten.
        StopAllCoroutines();
        tempList.Clear();

        //kill all children with this...lol that's kind of funny
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            // Destroy takes effect at the end of the frame, so childCount does not change while
            // this loop runs.
            Destroy(transform.GetChild(i).gameObject);
        }

        Sound.FadeData fadeData = new Sound.FadeData();
        fadeData.theSound = Sound.eSoundID.eMusic4;
        fadeData.fVolume = 0.4f;
        fadeData.fDuration = 0.3f;
        Sound.instance.StartCoroutine(Sound.instance.FadeOutThenInMusic(fadeData));
    }

    public override void OpenExit()
    {
        Sound.FadeData fadeData = new Sound.FadeData();
        fadeData.theSound = Sound.eSoundID.eMusic5;
        fadeData.fVolume = 0.4f;
        fadeData.fDuration = 0.3f;
        Sound.instance.StartCoroutine(Sound.instance.FadeOutThenInMusic(fadeData));
        base.OpenExit();
    }

    GameObject MakeBullet(Vector3 position)
    {
        // Random.Range with integers excludes the upper bound, so any entry of WaveGuys can be
        // picked; the array must not be empty.
        int value = Random.Range(0, WaveGuys.Length);

        temp = (GameObject)Object.Instantiate(WaveGuys[value]);

        // Each prefab needs an Animation on its first child, set to loop so the minion keeps
        // animating while it waits and while it flies.
        temp.transform.GetChild(0).animation.wrapMode = WrapMode.Loop;
        temp.transform.GetChild(0).animation.Play();
        // The minion is parented to the current room's projectile container, not to this manager.
        // The position passed in is in world space.
        temp.transform.parent = GameManager.FindMe().GetCurrentRoom().ProjectilesContainer.transform;

        temp.transform.position = position;

        return temp;
    }

    IEnumerator WaveOne()
    {
        for (int i = 0; i < nProjectileNumber; i++)
        {
            // Top row at y = +18, one minion per frame. The row is launched down only after all 15
            // exist, so it moves as one line.
            tempList.Add(MakeBullet(transform.position + new Vector3(i * fMultiplier - fSpawnPosition, fSpawnPosition, 0)));

            yield return null;
        }

        for (int i = 0; i < nProjectileNumber; i++)
        {
            tempList[i].GetComponent<NeverDieBullet>().SendMe(Vector3.down * fSpeed);
        }
        // Clearing after each launch makes the next line start again at index 0.
        tempList.Clear();

        yield return new WaitForSeconds(1);

        // Right column at x = +18, launched left. Then the bottom row goes up and the left column
        // goes right, each a second apart.
        for (int i = 0; i < nProjectileNumber; i++)
        {
            tempList.Add(MakeBullet(transform.position + new Vector3(fSpawnPosition, i * fMultiplier - fSpawnPosition, 0)));

            yield return null;
        }

        for (int i = 0; i < nProjectileNumber; i++)
        {
            tempList[i].GetComponent<NeverDieBullet>().SendMe(Vector3.left * fSpeed);
        }
        tempList.Clear();

        yield return new WaitForSeconds(1);

        for (int i = 0; i < nProjectileNumber; i++)
        {
            tempList.Add(MakeBullet(transform.position + new Vector3(i * fMultiplier - fSpawnPosition, -fSpawnPosition, 0)));

            yield return null;
        }

        for (int i = 0; i < nProjectileNumber; i++)
        {
            tempList[i].GetComponent<NeverDieBullet>().SendMe(Vector3.up * fSpeed);
        }

        tempList.Clear();

        yield return new WaitForSeconds(1);

        for (int i = 0; i < nProjectileNumber; i++)
        {
            tempList.Add(MakeBullet(transform.position + new Vector3(-fSpawnPosition, i * fMultiplier - fSpawnPosition, 0)));

            yield return null;
        }

        for (int i = 0; i < nProjectileNumber; i++)
        {
            tempList[i].GetComponent<NeverDieBullet>().SendMe(Vector3.right * fSpeed);
        }

        tempList.Clear();

        // The end of each wave also takes one step off the health meter, on top of the steps taken
        // for minion deaths.
        UpdateHealthMeter();
    }

    

    IEnumerator WaveTwo()
    {
        for (int i = 0; i < nProjectileNumber; i++)
        {
            tempList.Add(MakeBullet(transform.position + new Vector3(i * fMultiplier - fSpawnPosition, fSpawnPosition, 0)));

            yield return null;
        }

        for (int i = 0; i < nProjectileNumber; i++)
        {
            tempList[i].GetComponent<NeverDieBullet>().SendMe(Vector3.down * fSpeed);
        }
        tempList.Clear();

        yield return new WaitForSeconds(1);

        for (int i = 0; i < nProjectileNumber; i++)
        {
            tempList.Add(MakeBullet(transform.position + new Vector3(fSpawnPosition, i * fMultiplier - fSpawnPosition, 0)));

            yield return null;
        }

        for (int i = 0; i < nProjectileNumber; i++)
        {
            tempList[i].GetComponent<NeverDieBullet>().SendMe(Vector3.left * fSpeed);
        }
        tempList.Clear();

        yield return new WaitForSeconds(1);

        // Here two lines are held before launching: indices 0 to 14 are the bottom row, sent up,
        // and 15 to 29 the left column, sent right, so both move together.
        for (int i = 0; i < nProjectileNumber; i++)
        {
            tempList.Add(MakeBullet(transform.position + new Vector3(i * fMultiplier - fSpawnPosition, -fSpawnPosition, 0)));

            yield return null;
        }

        for (int i = 0; i < nProjectileNumber; i++)
        {
            tempList.Add(MakeBullet(transform.position + new Vector3(-fSpawnPosition, i * fMultiplier - fSpawnPosition, 0)));

            yield return null;
        }

        for (int i = 0; i < nProjectileNumber; i++)
        {
            tempList[i].GetComponent<NeverDieBullet>().SendMe(Vector3.up * fSpeed);
        }

        // Second line of the pair, indices 15 to 29.
        for (int i = nProjectileNumber; i < (nProjectileNumber * 2); i++)
        {
            tempList[i].GetComponent<NeverDieBullet>().SendMe(Vector3.right * fSpeed);
        }


        tempList.Clear();

        yield return new WaitForSeconds(1);

        // Top row and right column are paired the same way and launched down and left.
        for (int i = 0; i < nProjectileNumber; i++)
        {
            tempList.Add(MakeBullet(transform.position + new Vector3(i * fMultiplier - fSpawnPosition, fSpawnPosition, 0)));

            yield return null;
        }

        for (int i = 0; i < nProjectileNumber; i++)
        {
            tempList.Add(MakeBullet(transform.position + new Vector3(fSpawnPosition, i * fMultiplier - fSpawnPosition, 0)));

            yield return null;
        }

        for (int i = 0; i < nProjectileNumber; i++)
        {
            tempList[i].GetComponent<NeverDieBullet>().SendMe(Vector3.down * fSpeed);
        }

        for (int i = nProjectileNumber; i < (nProjectileNumber * 2); i++)
        {
            tempList[i].GetComponent<NeverDieBullet>().SendMe(Vector3.left * fSpeed);
        }


        tempList.Clear();

        UpdateHealthMeter();
    }

    IEnumerator WaveThree()
    {
        // Every step of this wave pairs two lines and launches them together. The first pause is
        // two seconds and the others are one.
        for (int i = 0; i < nProjectileNumber; i++)
        {
            tempList.Add(MakeBullet(transform.position + new Vector3(i * fMultiplier - fSpawnPosition, fSpawnPosition, 0)));

            yield return null;
        }

        for (int i = 0; i < nProjectileNumber; i++)
        {
            tempList.Add(MakeBullet(transform.position + new Vector3(-fSpawnPosition, i * fMultiplier - fSpawnPosition, 0)));

            yield return null;
        }

        for (int i = 0; i < nProjectileNumber; i++)
        {
            tempList[i].GetComponent<NeverDieBullet>().SendMe(Vector3.down * fSpeed);
        }

        for (int i = nProjectileNumber; i < (nProjectileNumber * 2); i++)
        {
            tempList[i].GetComponent<NeverDieBullet>().SendMe(Vector3.right * fSpeed);
        }


        tempList.Clear();

        yield return new WaitForSeconds(2);

        for (int i = 0; i < nProjectileNumber; i++)
        {
            tempList.Add(MakeBullet(transform.position + new Vector3(i * fMultiplier - fSpawnPosition, -fSpawnPosition, 0)));

            yield return null;
        }

        for (int i = 0; i < nProjectileNumber; i++)
        {
            tempList.Add(MakeBullet(transform.position + new Vector3(-fSpawnPosition, i * fMultiplier - fSpawnPosition, 0)));

            yield return null;
        }

        for (int i = 0; i < nProjectileNumber; i++)
        {
            tempList[i].GetComponent<NeverDieBullet>().SendMe(Vector3.up * fSpeed);
        }

        for (int i = nProjectileNumber; i < (nProjectileNumber * 2); i++)
        {
            tempList[i].GetComponent<NeverDieBullet>().SendMe(Vector3.right * fSpeed);
        }


        tempList.Clear();

        yield return new WaitForSeconds(1);

        for (int i = 0; i < nProjectileNumber; i++)
        {
            tempList.Add(MakeBullet(transform.position + new Vector3(i * fMultiplier - fSpawnPosition, fSpawnPosition, 0)));

            yield return null;
        }

        for (int i = 0; i < nProjectileNumber; i++)
        {
            tempList.Add(MakeBullet(transform.position + new Vector3(fSpawnPosition, i * fMultiplier - fSpawnPosition, 0)));

            yield return null;
        }

        for (int i = 0; i < nProjectileNumber; i++)
        {
            tempList[i].GetComponent<NeverDieBullet>().SendMe(Vector3.down * fSpeed);
        }

        for (int i = nProjectileNumber; i < (nProjectileNumber * 2); i++)
        {
            tempList[i].GetComponent<NeverDieBullet>().SendMe(Vector3.left * fSpeed);
        }


        tempList.Clear();

        yield return new WaitForSeconds(1);

        for (int i = 0; i < nProjectileNumber; i++)
        {
            tempList.Add(MakeBullet(transform.position + new Vector3(i * fMultiplier - fSpawnPosition, -fSpawnPosition, 0)));

            yield return null;
        }

        for (int i = 0; i < nProjectileNumber; i++)
        {
            tempList.Add(MakeBullet(transform.position + new Vector3(fSpawnPosition, i * fMultiplier - fSpawnPosition, 0)));

            yield return null;
        }

        for (int i = 0; i < nProjectileNumber; i++)
        {
            tempList[i].GetComponent<NeverDieBullet>().SendMe(Vector3.up * fSpeed);
        }

        for (int i = nProjectileNumber; i < (nProjectileNumber * 2); i++)
        {
            tempList[i].GetComponent<NeverDieBullet>().SendMe(Vector3.left * fSpeed);
        }


        tempList.Clear();
        UpdateHealthMeter();
    }

    IEnumerator WaveFour()
    {
        for (int i = 0; i < nProjectileNumber; i++)
        {
            // The bottom row is spawned from x = +18 toward -15.6, and the right column later from
            // y = +18 downward. Together with the left column and the top row, the spawning walks
            // once around the square.
            tempList.Add(MakeBullet(transform.position + new Vector3(-i * fMultiplier + fSpawnPosition, -fSpawnPosition, 0)));

            yield return null;
        }

        for (int i = 0; i < nProjectileNumber; i++)
        {
            tempList.Add(MakeBullet(transform.position + new Vector3(-fSpawnPosition, i * fMultiplier - fSpawnPosition, 0)));

            yield return null;
        }

        for (int i = 0; i < nProjectileNumber; i++)
        {
            tempList.Add(MakeBullet(transform.position + new Vector3(i * fMultiplier - fSpawnPosition, fSpawnPosition, 0)));

            yield return null;
        }

        for (int i = 0; i < nProjectileNumber; i++)
        {
            tempList.Add(MakeBullet(transform.position + new Vector3(fSpawnPosition, -i * fMultiplier + fSpawnPosition, 0)));

            yield return null;
        }

        for (int i = 0; i < nProjectileNumber; i++)
        {
            // All four sides, 60 minions, are launched in the same frame, each toward the opposite
            // side: indices 0 to 14 go up, 15 to 29 right, 30 to 44 down and 45 to 59 left.
            tempList[i].GetComponent<NeverDieBullet>().SendMe(Vector3.up * fSpeed);
        }


        for (int i = nProjectileNumber; i < (nProjectileNumber * 2); i++)
        {
            tempList[i].GetComponent<NeverDieBullet>().SendMe(Vector3.right * fSpeed);
        }

        for (int i = nProjectileNumber * 2; i < (nProjectileNumber * 3); i++)
        {
            tempList[i].GetComponent<NeverDieBullet>().SendMe(Vector3.down * fSpeed);
        }

        for (int i = nProjectileNumber * 3; i < (nProjectileNumber * 4); i++)
        {
            tempList[i].GetComponent<NeverDieBullet>().SendMe(Vector3.left * fSpeed);
        }


        tempList.Clear();

        UpdateHealthMeter();
    }

    IEnumerator WaveFive()
    {
        for (int i = 0; i < nProjectileNumber; i++)
        {
            tempList.Add(MakeBullet(transform.position + new Vector3(-i * fMultiplier + fSpawnPosition, -fSpawnPosition, 0)));

            yield return null;
        }

        for (int i = 0; i < nProjectileNumber; i++)
        {
            tempList.Add(MakeBullet(transform.position + new Vector3(-fSpawnPosition, i * fMultiplier - fSpawnPosition, 0)));

            yield return null;
        }

        for (int i = 0; i < nProjectileNumber; i++)
        {
            tempList.Add(MakeBullet(transform.position + new Vector3(i * fMultiplier - fSpawnPosition, fSpawnPosition, 0)));

            yield return null;
        }

        for (int i = 0; i < nProjectileNumber; i++)
        {
            tempList.Add(MakeBullet(transform.position + new Vector3(fSpawnPosition, -i * fMultiplier + fSpawnPosition, 0)));

            yield return null;
        }

        // (18 / 9) / 6 = 0.33 seconds. A line needs 2 seconds to reach the centre at this speed,
        // so each side leaves a sixth of that after the one before.
        float fDelay = (fSpawnPosition / fSpeed) / 6;

        for (int i = 0; i < nProjectileNumber; i++)
        {
            tempList[i].GetComponent<NeverDieBullet>().SendMe(Vector3.up * fSpeed);
        }

        yield return new WaitForSeconds(fDelay);

        for (int i = nProjectileNumber; i < (nProjectileNumber * 2); i++)
        {
            tempList[i].GetComponent<NeverDieBullet>().SendMe(Vector3.right * fSpeed);
        }

        yield return new WaitForSeconds(fDelay);

        for (int i = nProjectileNumber * 2; i < (nProjectileNumber * 3); i++)
        {
            tempList[i].GetComponent<NeverDieBullet>().SendMe(Vector3.down * fSpeed);
        }

        yield return new WaitForSeconds(fDelay);

        for (int i = nProjectileNumber * 3; i < (nProjectileNumber * 4); i++)
        {
            tempList[i].GetComponent<NeverDieBullet>().SendMe(Vector3.left * fSpeed);
        }


        tempList.Clear();

        UpdateHealthMeter();
    }


    public static void StomachGuyDied()
    {
        // The event is null before StartBoss and after LastGuyDied, so deaths outside a running
        // fight change nothing and LastGuyDied runs only once.
        if (evnt_ALittleGuyDied != null)
        {
            evnt_ALittleGuyDied();

            // Assumes the current BossManager instance is this manager.
            StomachMan man = (StomachMan)instance;
            man.nGuysDead++;

            // The fight ends at 390 - 10 = 380 deaths, not at the full count.
            if (man.nGuysDead >= man.nTotalHealth - 10)
            {
                man.LastGuyDied();
                
            }
        }
    }

    public void LastGuyDied()
    {
        // Cleared first so that deaths reported after this point neither move the meter nor end
        // the fight again.
        evnt_ALittleGuyDied = null;
        myBoss.Death();

        Debug.LogWarning("Yay you won fucker!");

        MissionManager.Instance.CheckStomachBoss();
    }

    private void UpdateHealthMeter()
    {
        // Called once per reported death and once at the end of each wave.
        --nCurrentHealth;

        float fHealthPercent = nCurrentHealth / (float)nTotalHealth;

        Color hurtColor = Color.green;
        // The colour follows the fraction left. With 390 in total, 300 left (0.77) is green, 200
        // left (0.51) yellow and 120 left (0.31) red.
        if (fHealthPercent < 1f / 3f)
        {
            hurtColor = Color.red;
        }
        else if (fHealthPercent < 2f / 3f)
        {
            hurtColor = Color.yellow;
        }

        GuiListener.Instance.UpdateBossHealthMeter(nCurrentHealth, nTotalHealth, hurtColor);
    }
}
