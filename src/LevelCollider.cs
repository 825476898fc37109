/*
 * Holds a target grid coordinate and, when ReportLevelChange is called, routes the player. Row 6
 * drops the player into the boss section first; otherwise colliders flagged bIsSafe store a return
 * position and the rest start a transition. Boss-room colliders close the current boss's entrance
 * instead.
 */
using UnityEngine;

public class LevelCollider : MonoBehaviour
{
	public Int2 level = new Int2();
    GameManager man;
    public int nYVal = -1;
    public bool bIsSafe = false;     // send player to safe room
    public bool bIsBossRoom = false;

    void Start()
    {
		// A value of -1 keeps the row set in the inspector; any other value overrides it.
		if(nYVal != -1)
			level.y = nYVal;
        man = GameManager.FindMe();
	}

    
    public void ReportLevelChange()
    {
        if(!bIsBossRoom)                            // if we aren't in a boss room
        {
            // Equals(null) also catches a destroyed Unity object whose C# reference is still
            // non-null.
            if (man == null || man.Equals(null))    // if we lost our manager..
            {
                // get him back!
                man = GameManager.FindMe();
            }

            if (level.y == 6)
            {
                MissionManager.Instance.FirstTimeInBossRoom = true;
                MissionManager.Instance.PlayerTookDamageInBossSection = false;

                man.MyPlayer.StartCoroutine(man.MyPlayer.DisappearIntoHole());
            }
            else if (bIsSafe)
            {
                Player.PlayerResetTravelMissions(10);
                // The return point is the object's position plus the box centre offset.
                man.RegisterSafeRoomPosition(transform.position + GetComponent<BoxCollider>().center, level);
            }
            else
            {
                man.StartCoroutine(man.Transition(level));
            }
        }
        else
        {
            GameManager.FindMe().GetCurrentBoss().CloseEntrance();
        }
    }
}
