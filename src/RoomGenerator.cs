/*
 * Builds one room of a grid-based level in a Unity scene and then manages it. It picks a layout
 * from the episode, the room's coordinates and its neighbours' types, then loads matching level
 * art and a cheese overlay under a per-room root. Under that root it creates containers for
 * enemies, items, cells, projectiles and obstacles. GenerateRoom fills a non-safe room with a
 * random enemy group scaled by row and episode. Each enemy gets level stats, a cell count, an
 * optional weighted-random item and evo points. The bulk methods then freeze, retarget, pause,
 * notify or destroy whatever sits under those containers, so the containers must exist before they
 * are called.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RoomGenerator 
{
	public GameObject RoomContainer;
	public GameObject EnemiesContainer;
	public GameObject ItemsContainer;
	public GameObject CellsContainer;
	public GameObject ProjectilesContainer;
	public GameObject ObstaclesContainer;	
    public GameObject LevelArt;
	/// <summary>
	/// When false, the second constructor loads no spawner lists and GenerateRoom spawns neither
	/// enemies nor an obstacle.
	/// </summary>
	public bool bIsNotSafeRoom = true;
	private List<EnemyInfoClass> EnemySpawnerList = new List<EnemyInfoClass>();
	/// <summary>
	/// These three lists feed ChooseRandomItem, which picks one by item type; ItemSpawnerList holds
	/// the consumables followed by the pickups.
	/// </summary>
	private List<BasicItemDefaults> ConsumableSpawnerList = new List<BasicItemDefaults>();
	private List<BasicItemDefaults> PickupSpawnerList = new List<BasicItemDefaults>();
	private List<BasicItemDefaults> ItemSpawnerList = new List<BasicItemDefaults>();
    public eRoomType theRoomType;
    public List<GameObject> ObstacleChoices;
	
	/// <summary>
	/// Running depth offset added to each enemy mesh so that overlapping meshes get distinct z
	/// values; GenerateRoom resets it to 0 and GetNextZ steps it by 0.05.
	/// </summary>
	private float CurrentZ;
	
	/// <summary>
	/// Upper clamp for the combined level index in GenerateRoom; SelectRoomType also uses it as the
	/// 25-point cut in its 1–100 roll.
	/// </summary>
	private const int LEVEL_CAP = 25;
	
	public bool bIsBoss;
	
	/// <summary>
	/// World size of one room: room (x, y) is placed at (WIDTH*x, HEIGHT*y), so room (2, 1) sits at
	/// (139.7282, 26.22, 0).
	/// </summary>
	public static float HEIGHT = 26.22f;
	public static float WIDTH = 69.8641f;

	// when we start the game, the room container doesnt exist yet.  We need a container for all the boss data
	// to start, just internalize it inside the rooms
	public RoomGenerator()
	{
		RoomContainer = new GameObject();
		RoomContainer.name = "Room Container";
		// The current boss must already exist here, and because the containers are its children,
		// Unity destroys them along with the boss.
		RoomContainer.transform.parent = GameManager.FindMe().GetCurrentBoss().transform;
		
		EnemiesContainer = new GameObject();
		EnemiesContainer.transform.parent = RoomContainer.transform;
		EnemiesContainer.name = "Enemies";
		
		ItemsContainer = new GameObject();
		ItemsContainer.transform.parent = RoomContainer.transform;
		ItemsContainer.name = "Items";
		
		CellsContainer = new GameObject();
		CellsContainer.transform.parent = RoomContainer.transform;
		CellsContainer.name = "Cells";
        
		ProjectilesContainer = new GameObject();
		ProjectilesContainer.transform.parent = RoomContainer.transform;
		ProjectilesContainer.name = "Projectiles";
		
		ObstaclesContainer = new GameObject();
		ObstaclesContainer.transform.parent = RoomContainer.transform;
		ObstaclesContainer.name = "Obstacles";
		
		// No enemy spawner list is loaded in this constructor, so this instance only serves item
		// choices through ChooseRandomItem.
		LoadConsumableSpawners();	
		LoadPickupSpawners();	
		LoadItemSpawners();   		
	}

	public RoomGenerator( Int2 nRoomNumber, List<GameObject> obstacles, bool bIsntSafeRoom = true )
	{
        // These fields are set before InitializeContainers runs, because it and the later spawner
        // loads depend on the room being fully described.
        bIsNotSafeRoom = bIsntSafeRoom;
        ObstacleChoices = obstacles;
        MyRoomNumber = nRoomNumber;
        // An obstacle goes in every third column: x = 2, 5, 8 get one, while x = 0, 1, 3 do not,
        // and negative x never does, since C# % keeps the sign.
        bHasObstacle = MyRoomNumber.x % 3 == 2;
		InitializeContainers( nRoomNumber );		
		// The level art was instantiated at the root's starting position and then parented to it,
		// so moving the root here carries the art and every container to the room's grid slot.
		RoomContainer.transform.position = new Vector3( WIDTH * nRoomNumber.x, HEIGHT * nRoomNumber.y, 0 );

		if (bIsNotSafeRoom)
		{
			LoadEnemySpawners();
			LoadConsumableSpawners();
			LoadPickupSpawners();
			LoadItemSpawners();   
		}
	}

    /// <summary>
    /// Rows 0 and 1 of column 0 get fixed layouts. Every other room is decided by the neighbour
    /// types from GetSurroundingRoomTypes, mainly entries 1 and 3; entries 0 and 2 only matter when
    /// entry 1 is noExit.
    /// </summary>
    private eRoomType SelectRoomType(Int2 room)
    {
        int episode = GameManager.FindMe().Episode;
        if (room.x == 0 && room.y == 1)
        {
            return (episode == 1 || episode == 5) ? eRoomType.tunnelWide : eRoomType.threeDown;
        }
        if (room.y == 0)
        {
            // In row 0, every column except 0 is threeDown; column 0 is threeDown only in episodes
            // 1 and 5 and otherwise falls through to the neighbour rules.
            if (room.x != 0 || episode == 1 || episode == 5)
            {
                return eRoomType.threeDown;
            }
        }
        eRoomType[] roomTypes4 = GameManager.FindMe().GetSurroundingRoomTypes(room);
        if (roomTypes4[1] == eRoomType.threeUp)
        {
            // For example, entry 1 threeUp with entry 3 tunnelWide gives tunnelWide, while entry 1
            // threeUp with entry 3 fourWay gives threeDown.
            return (roomTypes4[3] == eRoomType.threeDown || roomTypes4[3] == eRoomType.tunnelWide) ? eRoomType.tunnelWide : eRoomType.threeDown;
        }
        if (roomTypes4[3] == eRoomType.threeDown)
        {
            // Entry 1 cannot be threeUp here, because that case returned above, so the result is
            // tunnelWide only when entry 1 is tunnelWide.
            return (roomTypes4[1] == eRoomType.threeUp || roomTypes4[1] == eRoomType.tunnelWide) ? eRoomType.tunnelWide : eRoomType.threeUp;
        }
        if (roomTypes4[1] == eRoomType.noExit)
        {
            if (roomTypes4[3] != eRoomType.tunnelWide)
            {
                if (roomTypes4[3] == eRoomType.noExit && (roomTypes4[0] == eRoomType.noExit || roomTypes4[2] == eRoomType.noExit))
                {
                    // The float roll is uniform over 1 to 40, so tunnelWide wins about 29/39 ≈ 74%
                    // of the time. Otherwise the integer roll 1–100 gives threeDown for 1–25,
                    // threeUp for 26–50 and fourWay for 51–100.
                    if (UnityEngine.Random.Range(1f, 40f) < 30f)
                    {
                        return eRoomType.tunnelWide;
                    }
                    int randomLevel = UnityEngine.Random.Range(1, 101);
                    eRoomType targetRoomType;
                    if (randomLevel <= LEVEL_CAP)
                    {
                        targetRoomType = eRoomType.threeDown;
                    }
                    else if (randomLevel <= 50)
                    {
                        targetRoomType = eRoomType.threeUp;
                    }
                    else
                    {
                        targetRoomType = eRoomType.fourWay;
                    }
                    return targetRoomType;
                }
                // If neither the double-noExit case nor this one applies, control falls out of the
                // branch and the room becomes fourWay.
                if (roomTypes4[0] == eRoomType.noExit || roomTypes4[2] == eRoomType.noExit)
                {
                    return eRoomType.threeDown;
                }
            }
            else
            {
                return eRoomType.threeUp;
            }
        }
        else if (roomTypes4[1] != eRoomType.threeDown &&
                 roomTypes4[1] != eRoomType.fourWay &&
                 roomTypes4[3] != eRoomType.threeDown &&
                 roomTypes4[3] != eRoomType.tunnelWide)
        {
            return eRoomType.threeDown;
        }
        // The default for every remaining combination, including the noExit cases that did not
        // return.
        return eRoomType.fourWay;
    }

    /// <summary>
    /// Set from the column in the second constructor and read only by GenerateRoom.
    /// </summary>
    bool bHasObstacle;
    Int2 MyRoomNumber;
    public Int2 theCurrentLevel;

    /// <summary>
    /// Clamps a row number to 1–5 to pick a numbered art prefab: row 0 gives 1, row 3 gives 3, row
    /// 7 gives 5.
    /// </summary>
    private int GetLevelName(int theLevel)
    {
        if (theLevel > 5)
        {
            return 5;
        }
        if (theLevel < 1)
        {
            return 1;
        }
        return theLevel;
    }
    /// <summary>
    /// Episodes outside 1–5 load from the same folder as episode 5.
    /// </summary>
    private string GetEpisodePath()
    {
        switch (GameManager.FindMe().Episode)
        {
            case 1:
                return "Prefabs/Levels/Intestine/";
            case 2:
                return "Prefabs/Levels/Kidney/";
            case 3:
                return "Prefabs/Levels/Spleen/";
            case 4:
                return "Prefabs/Levels/Stomach_New/";
            case 5:
                return "Prefabs/Levels/Artery/preColored/";
        }
        return "Prefabs/Levels/Artery/preColored/";
    }

    /// <summary>
    /// Creates the root "Room x y" under MainContainer and selects the room type. It loads that
    /// type's art rotated 180° about Y, attaches the cheese overlay and then builds fresh child
    /// containers. Each call creates new objects and overwrites the container fields.
    /// </summary>
    public void InitializeContainers(Int2 nRoomNumber)
    {
       
        theCurrentLevel = nRoomNumber;

        RoomContainer = new GameObject();
        RoomContainer.name = "Room " + nRoomNumber.x + " " + nRoomNumber.y;
        RoomContainer.transform.parent = GameManager.FindMe().MainContainer.transform;

        theRoomType = SelectRoomType(nRoomNumber);
        bool bHasArrowHelp = false;
        string sLevelPath = string.Empty;

        switch (theRoomType)
        {
            // fourWay and threeUp share the openTop art, and they are the only types that get help
            // arrows.
            case eRoomType.fourWay:
            case eRoomType.threeUp:
                {
                    // urk, this is really bad implementation wise, need to scrap it
                    sLevelPath = GetEpisodePath() + "openTop/" + GetLevelName(nRoomNumber.y);
                    bHasArrowHelp = true;
                } break;
            case eRoomType.threeDown:
                {
                    // exception for the 6th level
                    if (nRoomNumber.y == 6)
                    {
                        // the hole level doesnt have numbers yet
                        sLevelPath = GetEpisodePath() + "hole";
                    }
                    else
                    {
                        sLevelPath = GetEpisodePath() + "closeTop/" + GetLevelName(nRoomNumber.y);
                    }
                } break;
            // Uses the same closeTop art as threeDown, but without the row-6 hole exception.
            case eRoomType.tunnelWide:
                {
                    sLevelPath = GetEpisodePath() + "closeTop/" + GetLevelName(nRoomNumber.y);
                } break;
                case eRoomType.barrier:
                {   
                    sLevelPath = GetEpisodePath() + "barrier";
                } break;
                
            case eRoomType.noExit:
            default:
                break;
        }
        LevelArt = (GameObject)Resources.Load(sLevelPath);
        // The loaded prefab reference is replaced by its scene instance, placed at the root's
        // position before the constructor moves the root.
        LevelArt = (GameObject)MonoBehaviour.Instantiate(LevelArt, RoomContainer.transform.position, Quaternion.Euler(0, 180, 0));

        if (bHasArrowHelp)
        {
            PlaceHelpDirectionArrows(LevelArt);
        }

        // now those colored cheese guys, these are in a different place and just the cheese
        // since we want to be able to swap colors around
        GameObject newCheese = (GameObject)MonoBehaviour.Instantiate(Resources.Load(GetEpisodePath() + "cheese/" +GetLevelName(nRoomNumber.y)));
        // Parenting the cheese to the art makes it move with the room and get destroyed with it.
        newCheese.transform.parent = LevelArt.transform;

        Vector3 LPos = newCheese.transform.localPosition;
        LPos.x = LPos.y = 0;
        // The local position is zeroed in x and y, so the cheese sits on the level art.
        newCheese.transform.localPosition = LPos;
        // Sets world rotation directly so the overlay matches the art's 180° yaw, whatever the
        // prefab's own rotation was.
        newCheese.transform.eulerAngles = new Vector3(0,180, 0);
            
        LevelArt.transform.parent = RoomContainer.transform;
        // The art prefab must carry a LevelCollider; it is given this room's grid coordinates.
        LevelArt.GetComponent<LevelCollider>().level = nRoomNumber;
        

        EnemiesContainer = new GameObject();
        EnemiesContainer.transform.parent = RoomContainer.transform;
        EnemiesContainer.name = "Enemies";

        ItemsContainer = new GameObject();
        ItemsContainer.transform.parent = RoomContainer.transform;
        ItemsContainer.name = "Items";

        CellsContainer = new GameObject();
        CellsContainer.transform.parent = RoomContainer.transform;
        CellsContainer.name = "Cells";

        ProjectilesContainer = new GameObject();
        ProjectilesContainer.transform.parent = RoomContainer.transform;
        ProjectilesContainer.name = "Projectiles";

        ObstaclesContainer = new GameObject();
        ObstaclesContainer.transform.parent = RoomContainer.transform;
        ObstaclesContainer.name = "Obstacles";
    }
	
	/// <summary>
	/// Rows 0 and 6 return before anything spawns. Other rows become an index into the level
	/// defaults: row + (episode − 1) × 5. For example, episode 3 row 2 gives 12, and episode 5 row
	/// 6 would give 26, clamped to 25.
	/// </summary>
	public void GenerateRoom( int level )
	{
        //don't instantiate any enemies in level 0 or 6
        if (level == 0 || level == 6)
        {
            return;
        }
        level = level + (GameManager.FindMe().Episode - 1)*5;
			// clamp
		level = level < 0 ? 0 : level;
		level = level > LEVEL_CAP ? LEVEL_CAP : level;

		// Resets the mesh depth stepping so each generated room starts its enemy z offsets from
		// 0.05.
		CurrentZ = 0;	
		
		if (bIsNotSafeRoom)
		{
				// generate the enemies for our level
			GenerateEnemies( level );
	
		
			if (bHasObstacle) 
			{
				GenerateObstacle();
			}
		}
	}

	public void LoadLevel( int level )
	{
		
	}
	
	public void GenerateObstacle()
	{
        // Unity's integer Range excludes its upper bound, so every entry is equally likely;
        // ObstacleChoices must be non-empty.
        int randElement = UnityEngine.Random.Range(0, ObstacleChoices.Count);
		GameObject newObstacle = (GameObject)MonoBehaviour.Instantiate(ObstacleChoices[randElement]);
		// Placed at the art's position, which after construction is the room's grid slot.
		newObstacle.transform.position = LevelArt.transform.position;
		newObstacle.transform.parent = ObstaclesContainer.transform;
	}
		
	public void GenerateEnemies( int level )
	{	
		
		// The chosen group is spawned whole, at the same level index.
		EnemyGroup tempEnemyGroup = ChooseRandomEnemyGroup( level);
		SpawnEnemies( tempEnemyGroup, level );
	}		
	
	/// <summary>
	/// Freezes or unfreezes without the stunner effects.
	/// </summary>
	public void FreezeAllEnemies(bool freeze)
	{
		FreezeAllEnemies(freeze, false);
	}
	
		
		// param fromStunner - this is very temp since we need different FX from the stunner at Zero
	public void FreezeAllEnemies(bool freeze, bool fromStunner)
	{
	    for (int i = 0; i < EnemiesContainer.transform.childCount; i++)
		{
			// Every direct child of EnemiesContainer must have an EnemyMob with a mover and an
			// attack.
			EnemiesContainer.transform.GetChild(i).GetComponent<EnemyMob>().MyMover.Freeze( freeze );
	        EnemiesContainer.transform.GetChild(i).GetComponent<EnemyMob>().MyAttack.Freeze( freeze );
			
			// temp fx HERE for stunner
				if (fromStunner)
				{
					if (freeze)
					{
						// Each freeze from the stunner adds one effect object parented to the
						// enemy, so it moves with the enemy and is removed with it.
						GameObject newStunnerFX = (GameObject)MonoBehaviour.Instantiate(Resources.Load("Prefabs/FX/Stunner Cube"));
						newStunnerFX.transform.position = EnemiesContainer.transform.GetChild(i).transform.position;
						newStunnerFX.transform.parent = EnemiesContainer.transform.GetChild(i).transform;
					}
					else{
						// this assumes there shouldnt be any particle systems on mobs unless its the stunner
						ParticleSystem fx = EnemiesContainer.transform.GetChild(i).transform.GetComponentInChildren<ParticleSystem>();
						if (fx)
						{
							MonoBehaviour.Destroy(fx.gameObject);
						}
					}
				}
		}
	}
		
	public void AllEnemiesTargetObject(GameObject go)
	{
		for (int i = 0; i < EnemiesContainer.transform.childCount; i++)
		{
			// Both movement and attack are pointed at the same object.
			EnemiesContainer.transform.GetChild(i).GetComponent<EnemyMob>().MyMover.TargetObject(go);
			EnemiesContainer.transform.GetChild(i).GetComponent<EnemyMob>().StartAttacking(go);
		}
	}
	
	public void AllEnemiesPossiblyTargetFormerObject()
	{
		for (int i = 0; i < EnemiesContainer.transform.childCount; i++)
		{
			// Undoes AllEnemiesTargetObject: movers may return to their former target and attacks
			// stop.
			EnemiesContainer.transform.GetChild(i).GetComponent<EnemyMob>().MyMover.PossiblyTargetFormerObject();
			EnemiesContainer.transform.GetChild(i).GetComponent<EnemyMob>().StopAttacking();
		}
	}
	
	public void DestroyRoom()
	{		
		// Destroying the root removes the art, the overlay and every container along with their
		// children.
		MonoBehaviour.Destroy(RoomContainer);
	}
	
	private void SpawnEnemies( EnemyGroup spawnerGroup , int level)
	{
        // A group can list the same variety more than once, and each listing spawns its own enemy;
        // varieties with no defaults entry are skipped.
        foreach (EnemyContainer.EnemyVariety entry in spawnerGroup.enemies)
        {
            EnemyInfoClass entity = GlobalManager.GetDefaults().enemies.GetDefaultsByEnemyType(entry);
            if (entity != null)
            {
                InstantiateEnemy(entity, level);
            }
        }
	}
	
	private EnemyGroup ChooseRandomEnemyGroup( int level )
	{
		// Resolves the level index to a group set through the level defaults, then picks one group
		// uniformly; an empty set yields null.
		int enemyGroupIndex =  GlobalManager.GetDefaults().levels[level].EnemyGroupSetIndex;
		EnemyGroupSet tempEnemySpawnerGroupCollection = GlobalManager.GetDefaults().enemyGroupSets[ enemyGroupIndex ];
		
		List<EnemyGroup> tempGroupOptions = tempEnemySpawnerGroupCollection.GetEnemyGroups();
		
		if (tempGroupOptions.Count > 0)
		{
			int randRange = UnityEngine.Random.Range(0, tempGroupOptions.Count );
			return tempGroupOptions[randRange];
		}
		
		return null;
		
	}
	
	public EnemyMob InstantiateEnemy(EnemyInfoClass spawner, int level)
	{
        EnemyMob newEnemy;
        if (spawner.variety == EnemyContainer.EnemyVariety.Amoeba)
        {
            // Range(0, 6) gives 0–5, so Amoeba prefabs load with suffixes _1 to _6.
            int colorIndex = UnityEngine.Random.Range(0, 6)+1;
            string fileLoc = spawner.sPrefabLocation + "_" + colorIndex;
          newEnemy = (EnemyMob)MonoBehaviour.Instantiate(Resources.Load(fileLoc, typeof(EnemyMob)));   
       }
        else{
		newEnemy = (EnemyMob)MonoBehaviour.Instantiate(Resources.Load(spawner.sPrefabLocation, typeof(EnemyMob)));   
        }
		SetEnemyLevelInfo(newEnemy, level);
		InstantiateEnemyChildren(newEnemy, spawner, level);
		
		// Parenting comes before positioning because RandomlyPositionEnemyInBounds sets a local
		// position relative to EnemiesContainer.
		newEnemy.transform.parent = EnemiesContainer.transform;

		// Cells this enemy drops go under this room's cell container, so AutoCollectAllCells and
		// DestroyAllCells can reach them.
		newEnemy.MyCellContainer = CellsContainer.transform;
		RandomlyPositionEnemyInBounds(newEnemy);
		
		return newEnemy;
	}
	
	public void EnterRoom()
	{
		Transform t = EnemiesContainer.transform;
		for ( int i = 0; i < t.childCount; ++i )
		{
			// Children without an EnemyMob are skipped rather than assumed.
			EnemyMob enemy = t.GetChild(i).GetComponent<EnemyMob>();
			if ( enemy != null )
			{
				enemy.HandleEnter();
			}
		}		
	}
	
	public void ExitRoom()
	{
        // The GUI is notified before the enemies handle the exit.
        GuiListener.Instance.PlayerMovedtoNonLeftRoom();
		Transform t = EnemiesContainer.transform;
		for ( int i = 0; i < t.childCount; ++i )
		{
			EnemyMob enemy = t.GetChild(i).GetComponent<EnemyMob>();
			if ( enemy != null )
			{
				enemy.HandleExit();
			}
		}
	}
	
	// position is determined by max area we can enter
	private void RandomlyPositionEnemyInBounds( EnemyMob newEnemy )
	{
		// Each side is pulled in by four times the enemy's scale: with a half-bound of 30 and
		// scale 1.5, x is drawn from −24 to 24.
		float maxX = (GameManager.HalfGameBounds.x - (newEnemy.transform.localScale.x * 4));
		float maxY = (GameManager.HalfGameBounds.y - (newEnemy.transform.localScale.y * 4));
		Vector2 newPosition = GlobalHelper.GetRandom2DVector( maxX * -1, maxX, maxY * -1, maxY );
		
		newEnemy.transform.localPosition = new Vector3( 
						newPosition.x, //x
						newPosition.y, //y
						0 );
	
		if ( newEnemy.MyMesh != null )
		{
			Vector3 tempPos = newEnemy.MyMesh.transform.localPosition;
			// Successive enemies are pushed 0.05, 0.10, 0.15 … deeper, so their meshes do not
			// share a depth.
			tempPos.z += GetNextZ();
			newEnemy.MyMesh.transform.localPosition = tempPos;
		}
	}
	
	private void SetEnemyLevelInfo( EnemyMob newEnemy, int level )
	{
		// Each enemy gets its own clone of the level's enemy defaults instead of a reference to
		// the shared entry.
		newEnemy.LevelInfo = (EnemyLevelInfo)GlobalManager.GetDefaults().levels[level].EnemyDefaults.Clone();
	}
	
	private void InstantiateEnemyChildren( EnemyMob newEnemy, EnemyInfoClass spawner, int level )
	{
				
		// set our number of cell drops, each health packet drops two cells
		newEnemy.NumberOfCellsToDrop = NumberOfCellsForEnemyToDrop(spawner, level)/2;
		
		// set our item drop
		if (ShouldEnemyChooseItem(spawner.PickupProbability)) 
		{
			// Passing false keeps items flagged NotDroppedByBoss in the candidate pool.
			newEnemy.ItemSpawner = ChooseRandomItem( spawner.TypeToDrop , false);
		}
		else 
		{
			newEnemy.ItemSpawner = null;
		}
				
		//Set our evo point drop
		newEnemy.nEvoPointsToDrop = NumberOfEvoPointsForEnemyToDrop( spawner );
		
	}
	
	public bool ShouldEnemyChooseItem(float probability)
	{
		// A probability of 0 never passes, and a probability of 0.5 passes when the roll lands
		// below 0.5.
		float randOne = GlobalHelper.GetRandomInRange( 0, .999f );
		return probability > randOne;
	}
	
	public int NumberOfEvoPointsForEnemyToDrop(EnemyInfoClass spawner)
	{
		// Unity's float Range includes both ends, so a probability of 1 always passes because the
		// roll never exceeds 0.999.
		float randOne = UnityEngine.Random.Range(0,.999f);
		if ( spawner.ProbabilityToDropEvoPoints > randOne ) 
		{
			return spawner.NumberOfEvoPointsToDrop;
		}
		return 0;
	}
    /// <summary>
    /// The count is floor(5·√level) times a random multiplier, truncated, then times the player's
    /// cells multiplier, plus tier times the per-tier default. For example, level 4 gives 10, ×1.5
    /// gives 15, ×1.2 gives 18, and tier 2 × 3 adds 6 for 24, which the caller halves to 12.
    /// </summary>
    private int NumberOfCellsForEnemyToDrop(EnemyInfoClass spawner, int level)
    {

        float multiplier = GlobalHelper.GetRandomInRange(spawner.MinCellMultiplier, spawner.MaxCellMultiplier);
        float cellsEarnedFromLevel = Mathf.Floor(Mathf.Sqrt(25 * level));
        float total = (int)(multiplier * cellsEarnedFromLevel);
        total *= GameManager.GetPlayer().Special.CellsMultiplier();
        total += GameManager.GetPlayer().Data.Tier * GlobalManager.GetDefaults().playerDefaults.EnemyCellMultiplierOfPlayerTier;
        return (int)total;
    }
	
	/// <summary>
	/// Weighted pick. The weights are summed, a roll is drawn over [0, total] and the items'
	/// cumulative ranges are walked. With weights 2, 3, 5 the total is 10; a roll of 4.2 misses [0,
	/// 2], lands in [2, 5] and returns the second item. If no range matches, the first item is
	/// returned. An empty list, or a type not covered by the switch, returns null.
	/// </summary>
	public BasicItemDefaults ChooseRandomItem( EnemyInfoClass.ItemType type, bool forBoss )
	{
		List<BasicItemDefaults> itemList = new List<BasicItemDefaults>();
		switch(type)
		{
		case EnemyInfoClass.ItemType.Any:
			// The list is shared by reference, but FindAll below builds a new list, so boss
			// filtering never changes the stored field.
			itemList = ItemSpawnerList;
			break;
		case EnemyInfoClass.ItemType.PickupOnly:
			itemList = PickupSpawnerList;
			break;
		case EnemyInfoClass.ItemType.ConsumableOnly:
			itemList = ConsumableSpawnerList;
			break;	
		}
		
		if ( forBoss )
		{
			itemList = itemList.FindAll( (x) => { return !x.NotDroppedByBoss; });
		}
		
	        if ( itemList.Count > 0)
        {
            // get the total weight
            int totalWeight = 0;
            foreach (BasicItemDefaults item in itemList)
            {
                totalWeight += item.Weight;
            }

            float randomDropChance = GlobalHelper.GetRandomInRange(0, totalWeight);
            float probabilityBreakPoint = 0;
            int finalRandomElement = 0;
            int count = 0;
            foreach (BasicItemDefaults item in itemList)
            {
                float itemProbability = item.Weight;
                if (randomDropChance >= probabilityBreakPoint && randomDropChance <= probabilityBreakPoint + itemProbability)
                {
                    finalRandomElement = count;
                    break;
                }
                probabilityBreakPoint += itemProbability;
                count++;
            }
            return itemList[finalRandomElement];
        }
        return null;
    }
		
	public void AutoCollectAllCells()
	{
		if ( CellsContainer != null ) 
		{
			for ( int i = 0; i < CellsContainer.transform.childCount; ++i )
			{
				CellsContainer.transform.GetChild( i).GetComponent<Cell>().Attract();
			}			
		}
	}
	
	public void DestroyAllItems()
	{
		// The components are collected into an array first, so Die can change the hierarchy
		// without disturbing the loop.
		BasicItem[] items = ItemsContainer.GetComponentsInChildren<BasicItem>();
		for ( int i = 0; i < items.Length; ++i )
		{
			items[i].Die();
		}
		
	}
	
	public void DestroyAllCells()
	{
		Cell[] cells = CellsContainer.GetComponentsInChildren<Cell>();
		for ( int i = 0; i < cells.Length; ++i )
		{
			cells[i].Die();
		}
	}
	
	public void DestroyAllEnemies()
	{
		DestroyAllEnemies(false, false);
	}
	
	public void DestroyAllEnemies(bool fromChemo, bool fromBlast)
	{
		// Effect choice is exclusive: chemo wins when both flags are set, and with neither flag
		// enemies die with no extra effect.
		EnemyMob[] enemies = EnemiesContainer.GetComponentsInChildren<EnemyMob>();
		for ( int i = 0; i < enemies.Length; ++i )
		{
		
			enemies[i].Die(false);
			if (fromChemo)
			{
				GameObject ripple =	(GameObject)MonoBehaviour.Instantiate(Resources.Load("Prefabs/FX/Chemo Zero In"));
				ripple.transform.position = enemies[i].transform.position;
			}
			else if (fromBlast)
			{
				GameObject ripple =	(GameObject)MonoBehaviour.Instantiate(Resources.Load("Prefabs/FX/Blast Wave Zero In"));
				ripple.transform.position = enemies[i].transform.position;
			}
				
		}
	
		// Projectiles are cleared after the enemies, using the same collect-then-kill pattern.
		EnemyProjectile[] projectiles = ProjectilesContainer.GetComponentsInChildren<EnemyProjectile>();
		for ( int i = 0; i < projectiles.Length; ++i )
		{

			projectiles[i].Die();
		}
	}
	
	/// <summary>
	/// Counts every direct child of the enemy container, whether or not it carries an EnemyMob.
	/// </summary>
	public int GetEnemyCount() { return EnemiesContainer.transform.childCount; }
	
	public void PauseAllEnemies()
	{
		if ( EnemiesContainer) 
		{
			EnemyMob[] enemies = EnemiesContainer.GetComponentsInChildren<EnemyMob>();
			for ( int i = 0; i < enemies.Length; ++i )
			{
				enemies[i].StopAttacking();
				// FreezeAll locks both position and rotation, so paused enemies stay put even
				// under physics forces.
				enemies[i].rigidbody.constraints = RigidbodyConstraints.FreezeAll; 		
			}
		}
		// HUD input is turned off and the global pause flag is set even when this room has no
		// enemy container.
		FormHudInput.InputState( false );
				FormHudInput.bPaused = true;
		
		if ( ProjectilesContainer )
		{
			int maxChildren = ProjectilesContainer.transform.GetChildCount();
			for(int i = 0; i < maxChildren; ++i )
			{
				// Projectiles are deactivated rather than destroyed, so UnPauseAllEnemies can
				// bring the same ones back.
				ProjectilesContainer.transform.GetChild(i).gameObject.active = false;			
			}
		}
	}
	
	public void UnPauseAllEnemies()
	{
		if ( EnemiesContainer ) 
		{
			EnemyMob[] enemies = EnemiesContainer.GetComponentsInChildren<EnemyMob>();
			for ( int i = 0; i < enemies.Length; ++i )
			{
				enemies[i].rigidbody.constraints = RigidbodyConstraints.None; 
				// Only z movement and rotation stay locked, leaving enemies free to move in the
				// play plane, and Init then restarts their behaviour.
				enemies[i].rigidbody.constraints = RigidbodyConstraints.FreezePositionZ|RigidbodyConstraints.FreezeRotation;
				enemies[i].Init();
			}
		}
		FormHudInput.InputState( true );
		FormHudInput.bPaused = false;
		
		if ( ProjectilesContainer)
		{
			int maxChildren = ProjectilesContainer.transform.GetChildCount();
			for(int i = 0; i < maxChildren; ++i )
			{
				ProjectilesContainer.transform.GetChild(i).gameObject.active = true;
			}
		}
	}
	
	private void LoadEnemySpawners()
	{
		// Only the discite defaults entry is added, and only rooms that are not safe load it.
		EnemySpawnerList.Add(GlobalManager.GetDefaults().enemies.disciteDefaults);
	}
	
	private void LoadConsumableSpawners()
	{
		ConsumableSpawnerList = GetConsumableSpawnersAsItems();
	}
	
	/// <summary>
	/// The same seven consumables as GetConsumableSpawners, but typed as BasicItemDefaults so they
	/// can be merged with pickups in one list.
	/// </summary>
	public static List<BasicItemDefaults> GetConsumableSpawnersAsItems()
	{
		List<BasicItemDefaults> spawners = new List<BasicItemDefaults>();
		{
			spawners.Add(Chemo.GetConsumableDefaults());
			spawners.Add(Mitosis.GetConsumableDefaults());
			spawners.Add(Catalyzer.GetConsumableDefaults());
			spawners.Add(AutoEvo.GetConsumableDefaults());
			spawners.Add(Regenerator.GetConsumableDefaults());
			spawners.Add(Chemotaxis.GetConsumableDefaults());
			spawners.Add(Devolution.GetConsumableDefaults());
		}
		
		return spawners;
	}
	
	public static List<ConsumableDefaults> GetConsumableSpawners()
	{
		List<ConsumableDefaults> spawners = new List<ConsumableDefaults>();
		{
			spawners.Add(Chemo.GetConsumableDefaults());
			spawners.Add(Mitosis.GetConsumableDefaults());
			spawners.Add(Catalyzer.GetConsumableDefaults());
			spawners.Add(AutoEvo.GetConsumableDefaults());
			spawners.Add(Regenerator.GetConsumableDefaults());
			spawners.Add(Chemotaxis.GetConsumableDefaults());
			spawners.Add(Devolution.GetConsumableDefaults());
		}
		
		return spawners;
	}
	
	private void LoadPickupSpawners()
	{
		PickupSpawnerList = GetPickupSpawnersAsItems();
	}

	/// <summary>
	/// Thirteen pickup defaults, returned as a new list on each call.
	/// </summary>
	public static List<BasicItemDefaults> GetPickupSpawnersAsItems()
	{
		List<BasicItemDefaults> spawners = new List<BasicItemDefaults>();
		{
			spawners.Add(Stunner.GetPickupDefaults());
			spawners.Add(Shell.GetPickupDefaults());
			spawners.Add(Fence.GetPickupDefaults());
			spawners.Add(RedCell.GetPickupDefaults());
			spawners.Add(WhiteCell.GetPickupDefaults());
			spawners.Add(StemCell.GetPickupDefaults());
			spawners.Add(Shield.GetPickupDefaults());
			spawners.Add(Caffeine.GetPickupDefaults());
			spawners.Add(BlastWave.GetPickupDefaults());
			spawners.Add(SpeedMutation.GetPickupDefaults());
			spawners.Add(GrowthHormone.GetPickupDefaults());
			spawners.Add(Absorber.GetPickupDefaults());
			spawners.Add(ViralAssimilation.GetPickupDefaults());
		}
		return spawners;
	}
	
	/// <summary>
	/// Seven consumables followed by thirteen pickups, twenty entries in all; this order sets where
	/// each item's range falls in the weighted walk.
	/// </summary>
	private void LoadItemSpawners()
	{
		List<BasicItemDefaults> spawners = new List<BasicItemDefaults>();
		foreach ( BasicItemDefaults c in GetConsumableSpawnersAsItems())
			{
				spawners.Add( c );
			}
		
		foreach ( BasicItemDefaults p in GetPickupSpawnersAsItems())
			{
				spawners.Add( p );
			}
		
		ItemSpawnerList = spawners;
	}
	
	private float GetNextZ()
	{
		// The first call returns 0.05, the next 0.10, and so on until GenerateRoom resets the
		// counter.
		CurrentZ += .05f;
		return CurrentZ;
	}
	
	private void PlaceHelpDirectionArrows( GameObject theRoom)
	{
		// Help is on unless the "PopupSetting" preference has been stored as 0; a missing key
		// defaults to 1, which means on.
		bool bIsHelpOn = System.Convert.ToBoolean(PlayerPrefs.GetInt("PopupSetting", 1));
		if ( bIsHelpOn && Player.IsFirstLevel())
		{
			string name = "Prefabs/Forms/Items/ArrowUp";
			Transform bounds = theRoom.transform.FindChild("GameBoundsWalls");
	
			
	       Transform theHighestWall = null;;
			if ( bounds)
			{
					for ( int i = 0; i < bounds.childCount; ++i)
					{
					// Among the children on the GameBoundsEnemy layer, the one with the greatest
					// local y is kept as the top wall.
					if (LayerMask.NameToLayer("GameBoundsEnemy") == bounds.GetChild(i).gameObject.layer)
					{
						
						if (theHighestWall == null )
						{
							theHighestWall = bounds.GetChild(i);
						}
						else 
						if (LayerMask.NameToLayer("GameBoundsEnemy") == bounds.GetChild(i).gameObject.layer)
						{
							if (theHighestWall.transform.localPosition.y < bounds.GetChild(i).localPosition.y)
							{
								theHighestWall = bounds.GetChild(i); 
							}
						}
					}
				}	 
				
				GameObject holder;
				holder = (GameObject)MonoBehaviour.Instantiate(Resources.Load(name));
				holder.transform.parent = theHighestWall;
				// The arrow is placed relative to that top wall, offset 1 left and 3 below its
				// origin in the wall's local space.
				holder.transform.localPosition = new Vector3(-1.0f,-3.0f,0f);
				
			}
		}
	}
}
