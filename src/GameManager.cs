/*
 * Runs one play session as a single instance: it builds rooms on an integer grid around the
 * current coordinate, keeps each room's position in RoomList through indexDictionary, and swaps
 * the active 3x3 block of rooms when a transition moves that coordinate. Start must run before the
 * other methods, since it sets the static instance, the starting coordinate and the static events
 * fired by PlayerReset, PauseGame, UnPauseGame and GetCurrentRoomEvnt. A return point is tracked
 * either as a registered room or as a stored position, and the boss counter picks which boss
 * prefab loads and drives the episode count forward.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager : MonoBehaviour
{	public static WaitForEndOfFrame EoF = new WaitForEndOfFrame();
    delegate void GameManagerEventHandlerNoParameters();
    /// <summary>
    /// Static events let static entry points such as PlayerReset reach the live instance; Start
    /// clears and rebinds them.
    /// </summary>
    static event GameManagerEventHandlerNoParameters evnt_Player_Reset;
    static event GameManagerEventHandlerNoParameters evnt_Pause;
    static event GameManagerEventHandlerNoParameters evnt_UnPause;
    delegate RoomGenerator GameManagerEventHandlerReturnRoomGenerator();
    static event GameManagerEventHandlerReturnRoomGenerator evnt_GetRoom;
    public GameObject MainContainer;
    public EndSequenceManager MyEndSequenceManager;
    public Player MyPlayer;
	public List<GameObject> ObstacleList;
    public static Vector2 GameBounds;
    public static Vector2 HalfGameBounds;
    public bool bInitialized = false;
    private static GameManager theInstance;
	public List<RoomGenerator> RoomList = new List<RoomGenerator>();
	/// <summary>
	/// Maps a grid coordinate to its position in RoomList, matching Int2 keys through comparer.
	/// </summary>
	private Dictionary<Int2, int> indexDictionary;
	private Int2Compare comparer = new Int2Compare();
	private RoomGenerator currentRoom;
    private RoomGenerator currentSafeRoom;
	/// <summary>
	/// Grid coordinate handed to Transition when TakeMeToSafeRoom sends the player back.
	/// </summary>
	private Int2 saveRoomlevel;
    /// <summary>
    /// Set only when the return point is a raw position instead of a room; null means the
    /// registered room, if any, is used.
    /// </summary>
    private Vector3? vCurrentSafeRoomPosition = null;
	/// <summary>
	/// Grid coordinate of the current room; Transition only activates or creates rooms whose y is 0
	/// to 6.
	/// </summary>
	private Int2 level;
    
	private int episode = 1;
	public int Episode
	{	get{ return episode; }
        // The assignment happens inside the log call, so the new value is stored and printed in
        // one step.
        set{ Debug.Log("Episode set: " + (episode = value)); }
	}

	public int boss = 1;
    
    bool bIsInTransition = false;

    /// <summary>
    /// Number of vertex colour writes RecurseOverMeshes makes before waiting a frame;
    /// nVertsUntilPause counts down and is refilled from this.
    /// </summary>
    private int nVertsReset = 500;
    private int nVertsUntilPause = 500;

    public GameObject[] theGameObjectsToKill;
    private GameObject bossLevel;

    private void Awake()
    {
        // Done in Awake so the mission instance exists before any Start runs, including
        // LevelCollider, which reads it.
        MissionManager.CreateInstance();
        indexDictionary = new Dictionary<Int2, int>(comparer);

        for (int i = 0; i < theGameObjectsToKill.Length; i++)
            GameObject.Destroy(theGameObjectsToKill[i]);
    }

    void Start()
    {
        // make sure i only get created once.
        if (theInstance == null)
        {
            theInstance = this;

            level = new Int2();

            level.x = 0;
            level.y = MyPlayer.Data.nLevel;

            episode = MyPlayer.Data.nEpisode;
            boss = MyPlayer.Data.nBossIndex;
        }

        if (MainContainer == null)
        {
            MainContainer = new GameObject();
            MainContainer.name = "MainContainer";
        }

        Sound.instance.KickoffMusic(episode);
        MyPlayer.StartCoroutine(MyPlayer.Fade(false));

        SetGameBounds();
        // The level build runs as a coroutine, so the events below are bound before the rooms
        // finish building.
        StartCoroutine(InitializeLevels(true));

        // Ensure the delegates are clear first.
        evnt_Player_Reset = null;
        evnt_Pause = null;
        evnt_UnPause = null;
        evnt_GetRoom = null;

        // Then add the needed delegates.
        evnt_Player_Reset += new GameManagerEventHandlerNoParameters(DestroyAll);
        evnt_Pause += new GameManagerEventHandlerNoParameters(Pause);
        evnt_UnPause += new GameManagerEventHandlerNoParameters(UnPause);
        evnt_GetRoom += new GameManagerEventHandlerReturnRoomGenerator(GetCurrentRoom);
    }

	/// <summary>
	/// Returns neighbour types in the order (x-1), (y+1), (x+1), (y-1); a coordinate with no room
	/// gives undefined, and rows outside 1 to 6 give the boundary markers from CheckRoom.
	/// </summary>
	public eRoomType[] GetSurroundingRoomTypes(Int2 theRoom)
	{
		eRoomType[] myRooms = new eRoomType[4];
		myRooms[0] = CheckRoom(new Int2(theRoom.x - 1, theRoom.y));
		myRooms[1] = CheckRoom(new Int2(theRoom.x, theRoom.y+1));
		myRooms[2] = CheckRoom(new Int2(theRoom.x+1, theRoom.y));
		myRooms[3] = CheckRoom(new Int2(theRoom.x, theRoom.y-1));
		
		return myRooms;
	}

    public static int GetBossDamage()
    {
        int temp;

        // Example: tier 10 gives 5 * 2^2.2 ≈ 5 * 4.59 ≈ 22.97, truncated to 22 damage.
        int tier = FindMe().MyPlayer.Data.TierIgnoringEvo;

        temp = (int)((tier * 0.5f) * Mathf.Pow(2f, 1f + (0.12f * tier)));

        return temp;
    }

    public static int GetBossCells()
    {
        // The cell range is scaled by 1.5, truncated, then halved by integer division; a range of
        // 10 gives 15 and then 7 cells.
        int temp = (int)(Player.GetCurrentCellRange(FindMe().MyPlayer.Data.Cells) * 1.5);
        return temp / 2;
    }

    public static float GetBossHealth()
    {
        int tier = FindMe().MyPlayer.Data.TierIgnoringEvo;
        // Example: tier 10 gives 1200^1.25 ≈ 7,063 health.
        float hp = Mathf.Pow((float)(tier * 120), 1.25f);
        return hp;
    }

    /// <summary>
    /// Boss rooms are never stored; for other rooms the stored position is cleared so
    /// TakeMeToSafeRoom prefers this room, and the return coordinate is copied from it.
    /// </summary>
    public void RegisterSafeRoom(RoomGenerator theRoom)
    {
        if (theRoom.bIsBoss)
        {
            return;
        }

        currentSafeRoom = theRoom;
        vCurrentSafeRoomPosition = null;

        if (currentSafeRoom != null)
        {
            saveRoomlevel = theRoom.theCurrentLevel;
        }
        else
        {
            saveRoomlevel = new Int2();
        }
    }

    /// <summary>
    /// Opposite of RegisterSafeRoom: the stored room is dropped so this raw position wins in
    /// TakeMeToSafeRoom.
    /// </summary>
    public void RegisterSafeRoomPosition(Vector3 position, Int2 level)
    {
        GuiListener.Instance.PlayerMovedtoNonLeftRoom();
        saveRoomlevel = level;
        currentSafeRoom = null;
        vCurrentSafeRoomPosition = position;
    }

    /// <summary>
    /// Picks the return point in priority order: a registered room whose container still exists,
    /// then a stored position, else the origin with an error logged.
    /// </summary>
    public void TakeMeToSafeRoom()
    {
        Vector3 pos = Vector3.zero;
        if (currentSafeRoom != null && currentSafeRoom.RoomContainer)
        {
            pos = currentSafeRoom.LevelArt.transform.position;
        }
        else if (vCurrentSafeRoomPosition != null)
        {
            pos = (Vector3)vCurrentSafeRoomPosition;
        }
        else
        {
            Debug.LogError("no safe room.. uh oh");
        }

        // z is forced to 0 whatever depth the source had, before the player and the background are
        // moved.
        pos.z = 0.0f;
        MyPlayer.transform.position = pos;
        GlobalManager.GetPersectiveCamera().GetComponent<TileBG>().Reset(pos);

        // The grid is rebuilt around saveRoomlevel unless a boss level whose name contains Heart
        // or Stomach exists.
        if (bossLevel == null || (!bossLevel.name.Contains("Heart") && !bossLevel.name.Contains("Stomach")))
        {
            StartCoroutine(Transition(saveRoomlevel));
        }
    }

    eRoomType CheckRoom(Int2 spotToCheck)
    {
        eRoomType temp = eRoomType.undefined;
        // Rows below 1 and above 6 are reported as boundary markers before any lookup, so those
        // coordinates need no room entry.
        if (spotToCheck.y < 1)
            return eRoomType.threeDown;
        else if (spotToCheck.y > 6)
            return eRoomType.threeUp;

        if(indexDictionary.ContainsKey(spotToCheck))
        {
		    int? roomIndex = indexDictionary[spotToCheck];
		    
		    if( roomIndex != null)
			    temp = RoomList[roomIndex.Value].theRoomType;
        }
		
		return temp;
	}

	/// <summary>
	/// Builds the 3x3 block around level one room per coroutine step, then marks the manager ready
	/// and sets the current room.
	/// </summary>
	IEnumerator InitializeLevels(bool bTakeToSafeRoom = false)
	{
		// Only the index map is cleared; RoomList keeps its earlier entries, and new rooms get
		// indices after them.
		indexDictionary.Clear();
		bIsInTransition = true;

        // With no boss level present, both return points are dropped so the first room AddRoom
        // builds becomes the new return room.
        if (bossLevel == null)
        {
            currentSafeRoom = null;
            vCurrentSafeRoomPosition = null;
        }

        // The centre room is built first, so it is registered as the return room before
        // TakeMeToSafeRoom reads it.
        yield return StartCoroutine(AddRoom(level));

        if (bTakeToSafeRoom)
        {
            TakeMeToSafeRoom();
        }

        yield return StartCoroutine(AddRoom(new Int2(level.x + 1,   level.y)));
        yield return StartCoroutine(AddRoom(new Int2(level.x,       level.y + 1)));
        yield return StartCoroutine(AddRoom(new Int2(level.x - 1,   level.y)));

        // At (0,1) in episodes other than 1 and 5, the previous boss is built empty without
        // waiting for it, unless a boss level already exists.
        if (level.x == 0 && level.y == 1 && ! (episode == 1 || episode == 5))
        {
            if (bossLevel == null)
            {
                StartCoroutine(CreateBoss(true));
            }
        }

        yield return StartCoroutine(AddRoom(new Int2(level.x,       level.y - 1)));
        yield return StartCoroutine(AddRoom(new Int2(level.x + 1,   level.y - 1)));
        yield return StartCoroutine(AddRoom(new Int2(level.x + 1,   level.y + 1)));
        yield return StartCoroutine(AddRoom(new Int2(level.x - 1,   level.y - 1)));
        yield return StartCoroutine(AddRoom(new Int2(level.x - 1,   level.y + 1)));

        // Set only after all nine rooms exist, so Transition calls made before this return at
        // once.
        bInitialized = true;
        bIsInTransition = false;
        SetCurrentRoom();
    }

    /// <summary>
    /// Appends one room and records its index; Dictionary.Add throws if the coordinate was already
    /// added since the last Clear.
    /// </summary>
    private IEnumerator AddRoom(Int2 level)
    {
        bool bIsNotSafeRoom = true;
        // When no return point is registered, the room is flagged as the return room and
        // registered after it is generated.
        if (currentSafeRoom == null && vCurrentSafeRoomPosition == null)
            bIsNotSafeRoom = false;

        indexDictionary.Add(level, RoomList.Count);
        RoomList.Add(new RoomGenerator(level, ObstacleList, bIsNotSafeRoom));
        // A frame passes between construction and generation, and again before registration,
        // spreading the work across frames.
        yield return EoF;

        RoomList[indexDictionary[level]].GenerateRoom(level.y);
        yield return EoF;

        if (bIsNotSafeRoom == false)
        {
            RegisterSafeRoom(RoomList[RoomList.Count - 1]);
        }
    }

    private void SetCurrentRoom()
    {
        currentRoom = RoomList[indexDictionary[level]];
    }

    public static Player GetPlayer()
    {
        if (FindMe() == null)
            return null;

        return FindMe().MyPlayer;
    }

    /// <summary>
    /// Collects only leaf transforms, recursing into any child that has children of its own; a
    /// parent's own mesh is not collected.
    /// </summary>
    private void GetAllTransforms(Transform t, ref List<Transform> theList)
    {
        for (int i = 0; i < t.childCount; i++)
        {
            Transform tempTransform = t.GetChild(i);
            if (tempTransform.childCount > 0)
            {
                // if we're not at the bottom of the tree, go down more
                GetAllTransforms(tempTransform, ref theList);
            }
            else
            {
                // else once we have bottom, add to list
                theList.Add(tempTransform);
            }
        }
    }
    /// <summary>
    /// Writes a grey vertex colour that grows with the scaled vertex height and with the room's
    /// row: value = y*0.2 + (vertexY*scaleY + HEIGHT/2) / (HEIGHT/0.2). Example: in row 2, a vertex
    /// at the bottom edge gets 0.4 and one at the top edge gets 0.6.
    /// </summary>
    IEnumerator RecurseOverMeshes(RoomGenerator room)
    {
        List<Transform> children = new List<Transform>();
        GetAllTransforms(room.LevelArt.transform, ref children);

        float fColorPerLevel = 0.2f;

        float halfHeight = RoomGenerator.HEIGHT / 2.0f;
        float layerMultiplier = RoomGenerator.HEIGHT / fColorPerLevel;
        Color tempColor = new Color();
        float fBaseLevelColor = (room.theCurrentLevel.y * fColorPerLevel);

        foreach (Transform child in children)
        {
            MeshFilter tempFilter = child.GetComponent<MeshFilter>();
            if (tempFilter)
            {
                float fLocalScale = child.lossyScale.y;
                Mesh temp = tempFilter.mesh;
                Color[] theColors = new Color[temp.vertexCount];

                for (int i = 0; i < temp.vertexCount; i++)
                {
                    tempColor.r = fBaseLevelColor + (((temp.vertices[i].y * fLocalScale) + halfHeight) / layerMultiplier);
                    tempColor.g = tempColor.r;
                    tempColor.b = tempColor.r;

                    theColors[i] = tempColor;

                    // The countdown is a field, so the 500-vertex budget carries across meshes and
                    // is refilled only at the end of the method.
                    nVertsUntilPause--;
                    if (nVertsUntilPause == 0)
                    {
                        nVertsUntilPause = nVertsReset;
                        yield return EoF;   // need to yield so it can animate
                    }
                }
                
                temp.colors = theColors;
            }
        }

        nVertsUntilPause = nVertsReset;
    }

    /// <summary>
    /// Transition to a new level. Turn on new level and turn off all old levels.
    /// </summary>
    /// <param name="newLevel">New level to switch to.
    /// <para>Examples:
    /// temp = 0, 1 (push into level)
    /// temp = 0, 0 (pull out of level)
    /// temp = 1, 0 (move to the next level)
    /// temp = -1, 0 (go into wall - auto run)</para>
    /// </param>
    public IEnumerator Transition(Int2 newLevel)
	{   if (!bInitialized || bIsInTransition)
            yield break;
        // Calls that arrive before initialization or during another transition are dropped, not
        // queued; the flag stays set until the new room is entered.
        bIsInTransition = true;

		// turnOff holds the old 3x3 block and turnOn the new one; both include their centre.
		List<Int2> turnOff = new List<Int2>();
		List<Int2> turnOn = new List<Int2>();
		
		turnOff.Add(new Int2(level.x+1, level.y+1));
		turnOff.Add(new Int2(level.x-1, level.y+1));
		turnOff.Add(new Int2(level.x-1, level.y-1));
		turnOff.Add(new Int2(level.x+1, level.y-1));
		turnOff.Add(new Int2(level.x, level.y-1));
		turnOff.Add(new Int2(level.x, level.y+1));
		turnOff.Add(new Int2(level.x-1, level.y));
		turnOff.Add(new Int2(level.x+1, level.y));
		turnOff.Add(level);
		
		// Exit hooks run on the old room before level changes, and EnterRoom runs on the new one
		// only after the block is swapped.
		currentRoom.ExitRoom();
		MyPlayer.ExitRoom();
		level = newLevel;
		
		turnOn.Add(new Int2(level.x, level.y-1));
		turnOn.Add(new Int2(level.x, level.y+1));
		turnOn.Add(new Int2(level.x-1, level.y));
		turnOn.Add(new Int2(level.x+1, level.y));
		
		turnOn.Add(new Int2(level.x+1, level.y+1));
		turnOn.Add(new Int2(level.x-1, level.y+1));
		turnOn.Add(new Int2(level.x-1, level.y-1));
		turnOn.Add(new Int2(level.x+1, level.y-1));
		turnOn.Add(level);

		// Rows outside 0 to 6 are skipped; existing rooms are reactivated, and missing ones are
		// built and waited for one at a time.
		foreach(Int2 index in turnOn)
		{	if(index.y >= 0 && index.y < 7)
			{	int roomIndex = -1;
				if(indexDictionary.TryGetValue(index, out roomIndex))
				{	RoomGenerator temp = RoomList[roomIndex];
			
					if(!temp.RoomContainer.active)
						temp.RoomContainer.SetActiveRecursively(true);
				}
                else
                {
                    yield return StartCoroutine(AddRoom(index));
                }
			}
		}
		
		// Old rooms are deactivated only after the new block is active and only when they are
		// outside it, so shared neighbours stay on.
		foreach(Int2 index in turnOff)
		{	if(index.y >= 0 && index.y < 7)
			{	if(!turnOn.Contains(index))
                {	int roomIndex = -1;
					if(indexDictionary.TryGetValue(index, out roomIndex))
					{	RoomGenerator temp = RoomList[roomIndex];
						if (temp.RoomContainer.active)
							temp.RoomContainer.SetActiveRecursively(false);
					}
				}
			}
		}

        SetCurrentRoom();

		currentRoom.EnterRoom();
		MyPlayer.EnterRoom();
        // Minions are told that a non-boss room was entered.
        CheckMinionSurvive(false);
        bIsInTransition = false;
    }

    /// <summary>
    /// Slides MainContainer by direction each frame while the current room is within 70 units of
    /// the origin. The player moves by direction/5, or direction/2.5 when direction.y is 0.
    /// Afterwards the room is deactivated and FreezeAllEnemies(false) is called on it.
    /// </summary>
    private IEnumerator MoveRoom(Vector3 direction)
    {
        Vector3 playerMove = direction / 5;
        if (direction.y == 0)
            playerMove = direction / 2.5f;

        if (GetCurrentRoom().RoomContainer.transform.position.magnitude < 70)
        {
            while (true)
            {
                MainContainer.transform.position += direction;
                MyPlayer.transform.position += playerMove;

                if (GetCurrentRoom().RoomContainer.transform.position.magnitude < 70)
                    yield return EoF;
                else
                    break;
            }
        }

        GetCurrentRoom().RoomContainer.SetActiveRecursively(false);
        GetCurrentRoom().FreezeAllEnemies(false);

        bIsInTransition = false;
    }

    public static bool PlayerMovementAllowed()
    {
        if (theInstance.bIsInTransition)
            return false;

        return true;
    }

    public BossManager GetCurrentBoss()
    {
        if (bossLevel == null)
            return null;

        return bossLevel.GetComponentInChildren<BossManager>();
    }

    /// <summary>
    /// Placeholder room flagged as boss, so RegisterSafeRoom ignores it while it is current.
    /// </summary>
    public void CreateBossRoom()
    {
        currentRoom = new RoomGenerator();
        currentRoom.bIsBoss = true;
    }

    public void ResetLevel()
    {
        level.x = 0;
        level.y = 1;
    }

    /// <summary>
    /// Loads the prefab for the current boss value and moves the player to its start point. With
    /// bShouldBeEmpty, the previous boss is built and silently killed instead, and boss ends
    /// unchanged.
    /// </summary>
    public IEnumerator CreateBoss(bool bShouldBeEmpty = false)
    {
        currentRoom = null;

        Vector3 vResetPos = Vector3.zero;

        // Example: boss 3 with bShouldBeEmpty builds case 2, calls SilentKill on it, then restores
        // boss to 3.
        if (bShouldBeEmpty)
            boss--;

        switch (boss)
        {
            case 1: // kidney
                bossLevel = (GameObject)Instantiate(Resources.Load("Prefabs/Levels/Boss/Kidney_Boss"));
                bossLevel.transform.position = Vector3.zero;

                vResetPos = new Vector3(-55, -20, 0);
                break;
            case 2: // spleen
                bossLevel = (GameObject)Instantiate(Resources.Load("Prefabs/Levels/Boss/Spleeeeeeeeen"));
                bossLevel.transform.position = Vector3.zero;

                vResetPos = new Vector3(0, -75, 0);
                break;
            case 3: // fake boss
                bossLevel = (GameObject)Instantiate(Resources.Load("Prefabs/Levels/Boss/FakeBoss"));
                bossLevel.transform.position = Vector3.zero;

                vResetPos = new Vector3(0, -20, 0);
                break;
            case 4: // stomach
                bossLevel = (GameObject)Instantiate(Resources.Load("Prefabs/Levels/Boss/Stomach"));
                bossLevel.transform.position = Vector3.zero;

                vResetPos = new Vector3(-35, -29, 0);
                break;
            // Case 5 loads no prefab and registers a return position instead; case 7 changes
            // nothing.
            case 5: // safe room
                vResetPos = new Vector3(0, 30, 0);
                RegisterSafeRoomPosition(new Vector3(0, 30, 0), new Int2(0, 1));
                break;
            case 6: // heart
                bossLevel = (GameObject)Instantiate(Resources.Load("Prefabs/Levels/Boss/Heart"));
                bossLevel.transform.position = Vector3.zero;

                vResetPos = new Vector3(-50, -30, 0);
                break;
            case 7: // end
                break;
        }

        if (bShouldBeEmpty)
        {
            if (bossLevel)
            {
                bossLevel.GetComponentInChildren<BossManager>().SilentKill();
            }
            boss++;
        }
        else
        {
            MyPlayer.transform.position = vResetPos;

            if (boss + 1 != 5)  // if we're in boss 4 (Stomach), we don't want to increment
            {
                // After the increment, any episode below 6 rebuilds the grid around level.
                episode++;

                // Episode 5 builds its levels once, moving the player to the safe room, and then the
                // enemies of the room that became current are removed.
                if (episode == 5) // the 4th episode has 5 levels. we want to re-intilize this to clear the boss room
                {
                    yield return StartCoroutine(InitializeLevels(true));
                    currentRoom.DestroyAllEnemies();
                }
                else if (episode < 6)
                {
                    yield return StartCoroutine(InitializeLevels());
                }
            }
            // A boss value of 5 is stepped to 6 here, so the next value points at the heart case.
            if (boss == 5)
            {
                boss++;
            }
        }

        MyPlayer.StartCoroutine(MyPlayer.Fade(false));
        // Minions are told that a boss room was entered.
        CheckMinionSurvive(true);
    }

    public RoomGenerator GetCurrentRoom()
    {
        return currentRoom;
    }

    /// <summary>
    /// A child count of one means the last enemy is going; the room then becomes the return room
    /// and its cells are collected.
    /// </summary>
    public void AnotherEnemyWillDie()
    {
        if (GetCurrentRoom() == null)
            return;

        if (GetCurrentRoom().EnemiesContainer != null && GetCurrentRoom().EnemiesContainer.transform.childCount <= 1)
        {
            RegisterSafeRoom(currentRoom);
            AutoCollectAllCells();
        }
    }

    public void DestroyAllEnemies()
    {
        if (GetCurrentRoom() != null)
            GetCurrentRoom().DestroyAllEnemies();
    }

    public void DestroyAllEnemies(bool fromChemo, bool fromBlast)
    {
        if (GetCurrentRoom() != null)
            GetCurrentRoom().DestroyAllEnemies(fromChemo, fromBlast);
    }

    public int GetEnemyCountInRoom()
    {
        if (GetCurrentRoom() != null)
            return GetCurrentRoom().GetEnemyCount();

        return 0;
    }

    public void DestroyAllItems()
    {
        if (GetCurrentRoom() != null)
            GetCurrentRoom().DestroyAllItems();
    }

    public void DestroyAllCells()
    {
        if (GetCurrentRoom() != null)
            GetCurrentRoom().DestroyAllCells();
    }

    public void AutoCollectAllCells()
    {
        if (GetCurrentRoom() != null)
            GetCurrentRoom().AutoCollectAllCells();
    }

    public void SetPlayerCellsToReceivePerCell(int cells)
    {
        MyPlayer.SetCellsToReceivePerCell(cells);
    }
    
    public void Pause()
    {
        if (bossLevel != null)
            bossLevel.GetComponentInChildren<BossManager>().Pause();

        if (GetCurrentRoom() != null)
            GetCurrentRoom().PauseAllEnemies();

        MyPlayer.MySMDW.PauseTimer();
    }

    public void UnPause()
    {
        if (bossLevel != null)
            bossLevel.GetComponentInChildren<BossManager>().UnPause();

        if (GetCurrentRoom() != null)
            GetCurrentRoom().UnPauseAllEnemies();

        MyPlayer.MySMDW.UnpauseTimer();
    }

    /// <summary>
    /// Each room tears down its own objects before the list and index map are emptied, so later
    /// AddRoom calls start again from index 0.
    /// </summary>
    public void DestroyAllRooms()
    {
        foreach (RoomGenerator room in RoomList)
            room.DestroyRoom();
        Destroy(bossLevel);
        RoomList.Clear();
        indexDictionary.Clear();
    }

    /// <summary>
    /// Bound to the reset event in Start, so PlayerReset ends here; it clears only the current
    /// room's enemies, items and cells.
    /// </summary>
    public void DestroyAll()
    {
        // there is a chance to use this while the item is still animating.
        // ideally we just stop whatever animation the item is doing

        MyPlayer.StopCoroutine("FinishUseItem");

        DestroyAllEnemies();
        DestroyAllItems();
        DestroyAllCells();
    }

    /// <summary>
    /// Transition passes false and CreateBoss passes true, one call per minion.
    /// </summary>
    public void CheckMinionSurvive(bool bIsBossRoom)
    {
        foreach (Minion minion in MyPlayer.MyMinions)
            minion.UpdateRoomCount(bIsBossRoom);
    }

    /// <summary>
    /// The playable area is 80% of a room on each axis; HalfGameBounds holds the half-extents used
    /// for clamping.
    /// </summary>
    private void SetGameBounds()
    {        
        GameBounds = new Vector2(RoomGenerator.WIDTH * 0.8f, RoomGenerator.HEIGHT * 0.8f);
        HalfGameBounds = new Vector2(GameBounds.x / 2, GameBounds.y / 2);       
    }

    /// <summary>
    /// Stretches the top and bottom colliders across the width plus both side walls, and the side
    /// walls across the height plus the top and bottom walls. It then moves each wall so its inner
    /// face lies on the half-bounds edge.
    /// </summary>
    private void AdjustGameBoundsByScreenSize(GameObject gameBounds_Top, GameObject gameBounds_Bottom, GameObject gameBounds_Left, GameObject gameBounds_Right)
    {
        BoxCollider topColl, bottomColl, leftColl, rightColl;

        topColl = (BoxCollider)gameBounds_Top.collider;
        bottomColl = (BoxCollider)gameBounds_Bottom.collider;
        leftColl = (BoxCollider)gameBounds_Left.collider;
        rightColl = (BoxCollider)gameBounds_Right.collider;
               
        topColl.size = new Vector3(GameBounds.x + leftColl.size.x + rightColl.size.x, topColl.size.y, topColl.size.z);
        bottomColl.size = new Vector3(GameBounds.x + leftColl.size.x + rightColl.size.x, bottomColl.size.y, bottomColl.size.z);
        leftColl.size = new Vector3(leftColl.size.x, GameBounds.y + topColl.size.y + bottomColl.size.y, leftColl.size.z);
        rightColl.size = new Vector3(rightColl.size.x, GameBounds.y + topColl.size.y + bottomColl.size.y, rightColl.size.z);

        gameBounds_Top.transform.localPosition = new Vector3(gameBounds_Top.transform.localPosition.x, (HalfGameBounds.y + (topColl.size.y / 2.0f)),      gameBounds_Top.transform.localPosition.z);
        gameBounds_Bottom.transform.localPosition = new Vector3(gameBounds_Bottom.transform.localPosition.x, (HalfGameBounds.y * -1) - (bottomColl.size.y / 2.0f), gameBounds_Bottom.transform.localPosition.z);
        gameBounds_Left.transform.localPosition = new Vector3((HalfGameBounds.x * -1) - (leftColl.size.x / 2.0f), gameBounds_Left.transform.localPosition.y,  gameBounds_Left.transform.localPosition.z);
        gameBounds_Right.transform.localPosition = new Vector3((HalfGameBounds.x) + (rightColl.size.x / 2.0f), gameBounds_Right.transform.localPosition.y,  gameBounds_Right.transform.localPosition.z);
    }

    public static GameManager FindMe()
    {
        return theInstance;
    }

    /// <summary>
    /// Clamps pos so that pos ± scale stays within HalfGameBounds on x and y; z is untouched.
    /// Example: half-width 10, x 9.5 and scale 1 give 10.5 &gt; 10, so x becomes 9.
    /// </summary>
    public static Vector3 PositionInGameBounds(Vector3 pos, Vector3 scale)
    {
        if (pos.x + scale.x > HalfGameBounds.x)
        {
            pos.x = HalfGameBounds.x - scale.x;
        }
        else if (pos.x - scale.x < HalfGameBounds.x * -1)
        {
            pos.x = (HalfGameBounds.x * -1) + scale.x;
        }

        if (pos.y + scale.y > HalfGameBounds.y)
        {
            pos.y = HalfGameBounds.y - scale.y;
        }
        else if (pos.y - scale.y < HalfGameBounds.y * -1)
        {
            pos.y = (HalfGameBounds.y * -1) + scale.y;
        }

        return pos;
    }

    /// <summary>
    /// Calling this automatically destroys all enemies, cells, and items.
    /// </summary>
    public static void PlayerReset()
    {
        if (evnt_Player_Reset != null)
            evnt_Player_Reset();
    }

    public static void PauseGame()
    {
        if (evnt_Pause != null)
            evnt_Pause();
    }

    public static void UnPauseGame()
    {
        if (evnt_UnPause != null)
            evnt_UnPause();
    }

    /// <summary>
    /// Returns null when no instance has bound the event yet.
    /// </summary>
    public static RoomGenerator GetCurrentRoomEvnt()
    {
        if (evnt_GetRoom != null)
            return evnt_GetRoom();

        return null;
    }
}
