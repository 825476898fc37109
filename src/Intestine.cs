/*
 * Runs the intestine boss scene. It links itself to the Food target, starts spawning blockages and
 * lays three copies of levelToDupe side by side. Update keeps the current room's hierarchy
 * inactive and counts down the vulnerable window that Blockage opens through SetVulnerable and
 * Food reads with GetIsVulnerable. FixedUpdate scrolls the level copies and pushes live blockages
 * and the player along +x.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class Intestine : MonoBehaviour
{

    /// <summary>
    /// Seconds of vulnerability left. Each SetVulnerable adds 2, so two boss hits close together
    /// stack to about 4.
    /// </summary>
    float fVulnerableTime;
    public Transform food;
    public GameObject blockage;
    public GameObject theBoss;
    public GameObject levelToDupe;

    List<GameObject> theBlockage = new List<GameObject>();
    
    Vector3 forceToAdd = new Vector3( 10f, 0f, 0f );

    List<GameObject> levelArray = new List<GameObject>();
    float fLevelSpeed = .45f;

    // Use this for initialization
    void Start()
    {
        food.GetComponent<Food>().intestine = this;
        Debug.LogError("INTENSTINE BOSS SPAWNING BITCH!!");
        StartCoroutine(SpawnBlockage());


        GameObject t = (GameObject)Instantiate(levelToDupe);


        t.transform.position = new Vector3(-61.22f, 0, 0);
        levelArray.Add(t);
         t = (GameObject)Instantiate(levelToDupe);
        t.transform.position = new Vector3(0, 0, 0);
        levelArray.Add(t);
         t = (GameObject)Instantiate(levelToDupe);
        t.transform.position = new Vector3(61.22f, 0, 0);
        levelArray.Add(t);

    }

    // Update is called once per frame
    void Update()
    {
        // Food.DeathEvent reactivates the room after it disables this component, which stops this
        // check from turning it off again.
        if (GameManager.FindMe().GetCurrentRoom().RoomContainer.gameObject.active)
        {
            GameManager.FindMe().GetCurrentRoom().RoomContainer.transform.parent.gameObject.SetActiveRecursively(false);
        }
      


        if (fVulnerableTime > 0f)
            fVulnerableTime -= Time.deltaTime;
    }


    public bool GetIsVulnerable()
    {
        if (fVulnerableTime > 0f)
            return true;
        return false;
    }
    /// <summary>
    /// Reached only through SendMessage by name; it extends the window rather than resetting it.
    /// </summary>
    void SetVulnerable()
    {
        fVulnerableTime += 2.0f;
    }

    void FixedUpdate()
    {
        // Three copies of the level, 61.22 units apart, scroll at 0.45 per physics step. A copy at
        // x >= 91.83 moves back by 183.66, keeping its overshoot, which makes the scroll loop.
        foreach (GameObject obj in levelArray)
        {
            if (obj.transform.position.x >= 91.83f)
            {
                obj.transform.position = new Vector3(obj.transform.position.x - 183.66f, 0, 0);
        }
            obj.transform.position += new Vector3(fLevelSpeed, 0, 0);

        }

        // Runs backwards so that removing a destroyed blockage does not skip the next one.
        // Destroyed objects test false.
        for (int i = theBlockage.Count - 1; i >= 0; --i)
        { 
            GameObject go = theBlockage[i];

            if (!go)
            {
                theBlockage.Remove(go);
            
                continue;
            }
          
            // Blockages get 16 times the player's push, a force of 160 on x.
            go.rigidbody.AddForce(forceToAdd * 16);
        }

        GameManager.GetPlayer().rigidbody.AddForce(forceToAdd);
    }

    /// <summary>
    /// While the boss exists, spawns pairs of blockages 0.5s apart at x -25, with an integer y
    /// offset from -9 to 8 and a small z jitter. It then rests 2 or 3 seconds, since the integer
    /// Range excludes 4.
    /// </summary>
    IEnumerator SpawnBlockage()
    {
        while (theBoss)
        { 
            for( int i = 0; i < 2; ++i )
            { 
                GameObject temp = (GameObject)Instantiate(blockage);
                theBlockage.Add(temp);
                temp.transform.position = new Vector3(-25, transform.position.y + (Random.Range(-9,9)), Random.Range(-.1f, .1f));
                temp.GetComponent<Blockage>().intestine = this;
                yield return new WaitForSeconds( .5f );
            }
            yield return new WaitForSeconds(Random.Range(2, 4));
        
        }
    }
}
